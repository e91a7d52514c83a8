/*
 * Drives the main screen through the simulated device the way a user would. Boot starts a device
 * on a data folder, optionally with a second engine linked in, and waits for MainPage. Run sends
 * commands, retrying each one until the app takes it. It then polls screens for an expected text
 * and returns whatever the device printed followed by that screen. Tests that reuse one data
 * folder across two boots check that the language, theme and engine choices are still there after
 * a restart.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using AndroidDevice;
using AlienForms.Pages.MainScreenPage;
using SkiaSharp;
using SolroRen.Localization.Texts;
using SolroRen.Translations.Builders;
using Xamarin.Forms;
using Xunit;

namespace Tests
{
    /// <summary>The main screen's tiles and toolbar, used through the device as a user would.</summary>
    public class TilesTests
    {
        /// <summary>Shown on the main screen alone: its tiles.</summary>
        const string Main = "tappable TileView";
        /// <summary>
        /// Taps the share icon; Run's Done treats it as a plain command.
        /// </summary>
        const string Share = "tap \\uf1e0";

        /// <summary>
        /// A fresh data folder path for each test.
        /// </summary>
        static string NewData() => Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        static Phone Boot(string data, string engine = Phone.DefaultEngine, string extraEngine = null)
        {
            var phone = new Phone(data, null, engine);
            // The link is made before Start, so the app finds a second engine under another name
            // that runs the same binary.
            if (extraEngine != null)
                File.CreateSymbolicLink(Path.Combine(data, "packages", "com.alienchess.engines", "lib", extraEngine), engine);
            phone.Start();
            // Waits up to 30 seconds for the main page to be built.
            for (int i = 0; i < 300 && !(phone.MainPage is MainPage); i++)
                Thread.Sleep(100);
            Assert.IsType<MainPage>(phone.MainPage);
            return phone;
        }

        /// <summary>
        /// Runs the commands, then takes screens until one shows the expected text; returns the
        /// device's lines and that screen. "tap TEXT" taps the last tappable view showing TEXT,
        /// once it is there and takes taps; "back" waits until the app takes input.
        /// </summary>
        static string Run(Phone phone, string expect, params string[] commands)
        {
            // The device's "device:" lines go to the console, so the console is captured,
            // synchronized against writes from other threads, and restored in finally even when an
            // assert fails.
            var console = Console.Out;
            var printed = new StringWriter();
            Console.SetOut(TextWriter.Synchronized(printed));
            try
            {
                foreach (var command in commands)
                    for (int i = 0; i < 100 && !Done(phone, command); i++)
                        Thread.Sleep(100);
                string screen = "";
                // Up to 60 screens, 250 ms apart, for about 15 seconds.
                for (int i = 0; i < 60 && !screen.Contains(expect); i++)
                {
                    Thread.Sleep(250);
                    screen = phone.Execute("screen");
                }
                Assert.Contains(expect, screen);
                return printed + screen;
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        static bool Done(Phone phone, string command)
        {
            // The app ignores the back key while it is disabled (during a page's animations).
            if (command == "back" && !phone.MainPage.IsEnabled)
                return false;
            // A text tap becomes a tap on the number of the last tappable view whose quoted text
            // matches; if no view shows it yet, Done returns false and the tap is tried again.
            if (command.StartsWith("tap "))
            {
                string line = phone.Execute("screen").Split('\n').LastOrDefault(l => l.Contains(" tappable ") && l.Contains($"\"{command.Substring(4)}\""));
                if (line == null)
                    return false;
                command = "tap " + line.Split('.')[0].Trim();
            }
            string done = phone.Execute(command);
            // A command that was refused because the app is disabled or a popup covers it counts
            // as not done.
            return done != "not enabled\n" && done != "covered by a popup\n";
        }

        /// <summary>Waits until the main page is built anew (a language or theme change).</summary>
        static void NewMainPage(Phone phone, Page old)
        {
            // Waits up to 10 seconds for a new main page.
            for (int i = 0; i < 100 && phone.MainPage == old; i++)
                Thread.Sleep(100);
            Assert.IsType<MainPage>(phone.MainPage);
            Assert.NotSame(old, phone.MainPage);
        }

        /// <summary>The red of the screen's PNG at a point given in units.</summary>
        static byte Red(string screen, int x, int y)
        {
            using var bitmap = SKBitmap.Decode(screen.Split('\n').Last(l => l.StartsWith("screen: ")).Substring(8));
            // The PNG has 3 pixels per unit, so unit (300, 560) is read at pixel (900, 1680).
            return bitmap.GetPixel(x * 3, y * 3).Red;
        }

        [Fact]
        public void LanguageIsChosenFromTheMenuAndHoldsAfterRestart()
        {
            string data = NewData();
            using (var phone = Boot(data))
            {
                // The menu lists each language in its own script.
                string menu = Run(phone, "\"Հայերեն\"", "tap " + CommonTexts.TileLanguage);
                Assert.Contains("\"English\"", menu);
                Assert.Contains("\"Русский\"", menu);
                Run(phone, "\"Язык\"", "tap Русский");
            }
            using (var phone = Boot(data))
            {
                // After the restart the Russian label is shown without any new choice, so the
                // language was stored in the data folder.
                Run(phone, "\"Язык\"", "screen");
                Run(phone, "\"Language\"", "tap Язык", "tap English");
            }
        }

        [Fact]
        public void ThemeIsChosenFromTheMenuAndHoldsAfterRestart()
        {
            string data = NewData();
            using (var phone = Boot(data))
            {
                // The red at unit (300, 560) is above 200 in the light theme and below 60 in the
                // dark one.
                Assert.True(Red(Run(phone, Main, "screen"), 300, 560) > 200);
                var light = phone.MainPage;
                Run(phone, Main, "tap " + CommonTexts.TileTheme, "tap " + CommonTexts.ThemeDark);
                NewMainPage(phone, light);
            }
            using (var phone = Boot(data))
            {
                // The wait lets the restarted page draw before the pixel is read.
                Assert.True(Red(Run(phone, Main, "wait 500"), 300, 560) < 60);
                var dark = phone.MainPage;
                Run(phone, Main, "tap " + CommonTexts.TileTheme, "tap " + CommonTexts.ThemeLight);
                NewMainPage(phone, dark);
                Assert.True(Red(Run(phone, Main, "wait 500"), 300, 560) > 200);
            }
        }

        [Fact]
        public void AboutPageShowsItsTextsOpensTheProfileAndGoesBack()
        {
            using var phone = Boot(NewData());
            string about = Run(phone, CommonTexts.AboutAppText, "tap " + CommonTexts.TileAboutAuthor);
            foreach (var text in new[] { CommonTexts.AboutAuthorTitle, CommonTexts.AboutAuthorText, CommonTexts.AboutAppTitle, "canvas SKCanvasView", CommonTexts.GoBack })
                Assert.Contains(text, about);
            // The profile icon makes the device open the browser.
            Assert.Contains("device: browser https://profile.example/author", Run(phone, CommonTexts.AboutAppText, "tap \\uf08c", "wait 1000"));
            Run(phone, Main, "tap " + CommonTexts.GoBack);
            Run(phone, CommonTexts.AboutAppText, "tap " + CommonTexts.TileAboutAuthor);
            // The about page is opened a second time to check that the back key returns from it
            // too.
            Run(phone, Main, "back");
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void LinkAndContactTilesAskTheDeviceToOpenThem()
        {
            using var phone = Boot(NewData());
            // Each tile prints one device line: three browser openings and one email.
            string printed = Run(phone, Main, "tap Facebook", "tap YouTube", "tap Google Play", "tap " + CommonTexts.ContactUs, "wait 1500");
            Assert.Contains("device: browser https://facebook.example/", printed);
            Assert.Contains("device: browser https://youtube.example/", printed);
            Assert.Contains("device: browser https://play.google.com/store/apps/details?id=", printed);
            Assert.Contains("device: email support@mail.example", printed);
        }

        [Fact]
        public void ShareMenuSharesEachLinkAndBackDismissesIt()
        {
            using var phone = Boot(NewData());
            Assert.Contains(CommonTexts.ShareLinkToStoreTitle, Run(phone, CommonTexts.ShareEnginesGooglePlayLink, Share));
            // The share menu closes after each choice, so it is opened again before the second
            // link.
            string printed = Run(phone, Main, "tap " + CommonTexts.ShareGooglePlayLink, "wait 1500", Share, "tap " + CommonTexts.ShareEnginesGooglePlayLink, "wait 1500");
            Assert.Contains($"device: share-text {CommonTexts.ShareGooglePlayLink} https://", printed);
            Assert.Contains($"device: share-text {CommonTexts.ShareEnginesGooglePlayLink} https://", printed);

            Run(phone, CommonTexts.ShareGooglePlayLink, Share);
            // Back closes the share menu without sharing, and the tiles then take taps again.
            Assert.DoesNotContain(CommonTexts.ShareGooglePlayLink, Run(phone, Main, "back", "wait 1000"));
            Assert.Contains("device: browser https://facebook.example/", Run(phone, Main, "tap Facebook", "wait 1000"));
        }

        [Fact]
        public void EngineMenuMarksTheChosenEngineAndKeepsAnotherChoice()
        {
            using var phone = Boot(NewData(), Phone.DefaultEngine, "libethereal.so");
            string menu = Run(phone, "\"Stockfish\"", "tap " + CommonTexts.EngineTile, "wait 1000");
            Assert.Contains(CommonTexts.EngineMenuSelectEngineToUse, menu);
            // The left stripe of an item: the selected colour marks the chosen engine (at first the first).
            byte Stripe(string screen, string name) =>
                Red(screen, 8, 10 + int.Parse(screen.Split('\n').Single(l => l.Contains($"WallButton \"{name}\"")).Split(',')[1].Split(' ')[0]));
            // At first the first listed engine, Ethereal, shows the selected colour.
            byte selected = Stripe(menu, "Ethereal"), unselected = Stripe(menu, "Stockfish");
            Assert.NotEqual(selected, unselected);

            Run(phone, Main, "tap Stockfish", "wait 1000");
            // The choice is written to the preferences file as a tab-separated key and value.
            Assert.Contains("global_DesiredEngine\tStockfish", File.ReadAllText(Path.Combine(phone.DataDir, "preferences")));
            menu = Run(phone, "\"Stockfish\"", "tap " + CommonTexts.EngineTile, "wait 1000");
            // Opening the menu again shows the two colours swapped.
            Assert.Equal(selected, Stripe(menu, "Stockfish"));
            Assert.Equal(unselected, Stripe(menu, "Ethereal"));
            Assert.DoesNotContain("Stockfish", Run(phone, Main, "back", "wait 1000"));
        }

        [Fact]
        public void WithoutAnEngineTheMenuLeadsToTheInstallPage()
        {
            using var phone = Boot(NewData(), null);
            string menu = Run(phone, CommonTexts.EngineMenuInstallEngine, "tap " + CommonTexts.EngineTile);
            Assert.Contains(CommonTexts.EngineMenuNoEngineInstalled, menu);
            // With no engine, the install button is the only tappable item in the menu.
            Assert.Single(menu.Split('\n'), l => l.Contains("tappable WallButton"));
            Run(phone, TranslationStringNumberOfAvailableEnginesX.Get(0), "tap " + CommonTexts.EngineMenuInstallEngine);
            Run(phone, Main, "back");
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void InstallPageOpensTheStoreAndCountsTheEnginesAfterResume()
        {
            using var phone = Boot(NewData(), null);
            Run(phone, TranslationStringNumberOfAvailableEnginesX.Get(0), "tap " + CommonTexts.EngineTile, "tap " + CommonTexts.EngineMenuInstallEngine);
            Assert.Contains("device: browser https://", Run(phone, CommonTexts.GoBack, "tap " + CommonTexts.OurEnginePackage, "wait 1000"));

            // The engine is linked in while the app sleeps; on resume the install page counts it
            // and shows one available engine.
            phone.Execute("sleep");
            var lib = Directory.CreateDirectory(Path.Combine(phone.DataDir, "packages", "com.alienchess.engines", "lib"));
            File.CreateSymbolicLink(Path.Combine(lib.FullName, "libstockfish.so"), Phone.DefaultEngine);
            Run(phone, TranslationStringNumberOfAvailableEnginesX.Get(1), "resume");
            Run(phone, Main, "tap " + CommonTexts.GoBack);
        }
    }
}
