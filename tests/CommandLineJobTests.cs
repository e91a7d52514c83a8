/*
 * Drives the running app through the phone's text commands (screen, tap, touch, type, back) to
 * test the command line from its tile. Each test gets a phone in its own temp data folder. Helpers
 * poll the screen listing and the app's state until a page is shown with no popup open and input
 * is enabled. Command opens the popup, types a command, executes it, waits for the board and then
 * goes back to the main screen, so every command begins and ends on the main screen. The tests
 * cover creating and filling position lists, ignoring unknown input, and backup and restore
 * against a local hosts server.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AlienForms.Pages.MainBoardPage;
using AlienForms.Pages.MainScreenPage;
using AlienForms.Pages.PlayAgainstEngine;
using AlienForms.Pages.PositionList;
using AndroidDevice;
using Rg.Plugins.Popup.Services;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Localization.Texts;
using SolroRen.Services;
using SolroRen.ViewModels.Pages.PlayWithEngine;
using SolroRen.ViewModels.Pages.PositionList;
using Xamarin.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The command line as a user drives it in the running app: the command-line tile, the entry,
    /// execute, and the position-list tiles and page.
    /// </summary>
    [Collection("REMOTE_HOSTS_BASE")]
    public class CommandLineJobTests : IDisposable
    {
        /// <summary>
        /// REMOTE_HOSTS_BASE is read when the instance is built and put back in Dispose, because
        /// the backup test points it at its own server.
        /// </summary>
        readonly string _base = Environment.GetEnvironmentVariable("REMOTE_HOSTS_BASE");
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own phone and data
        /// folder.
        /// </summary>
        readonly Phone _phone = new Phone(Directory.CreateTempSubdirectory("cmdjob").FullName);

        public void Dispose()
        {
            // The phone is disposed before its data folder is deleted.
            _phone.Dispose();
            Environment.SetEnvironmentVariable("REMOTE_HOSTS_BASE", _base);
            Directory.Delete(_phone.DataDir, true);
        }

        void Start()
        {
            _phone.Start();
            Until<MainPage>();
        }

        /// <summary>
        /// Each line of the listing begins with an element number followed by a dot, and the
        /// helpers below split that number off to tap, touch or type into the element.
        /// </summary>
        string Screen() => _phone.Execute("screen");

        /// <summary>Waits until the page is shown with no popup over it and the app takes input.</summary>
        void Until<TPage>()
        {
            // Polls up to 300 times at 50 ms, about 15 seconds. The asserts after the loop check
            // the page type and the empty popup stack, but not whether input is enabled.
            for (int i = 0; i < 300 && !(_phone.MainPage is TPage && PopupNavigation.Instance.PopupStack.Count == 0 && IOC.Resolve<IAppEnabling>().IsEnabled()); i++)
                Thread.Sleep(50);
            Assert.IsType<TPage>(_phone.MainPage);
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }

        /// <summary>Taps the first listed element whose line holds the text, once the app takes taps.</summary>
        void Tap(string text)
        {
            for (int i = 0; i < 100; i++)
            {
                // Only lines marked tappable are considered, and a tap counts as done only when
                // the phone answers with an empty string; anything else is retried.
                var line = Screen().Split('\n').FirstOrDefault(l => l.Contains("tappable") && l.Contains(text));
                if (line != null && _phone.Execute("tap " + line.Split('.')[0].Trim()) == "")
                    return;
                Thread.Sleep(50);
            }
            Assert.Fail("nothing to tap: " + text);
        }

        /// <summary>Touches the square on the board seen from White's side.</summary>
        void Touch(string square)
        {
            var line = Screen().Split('\n').First(l => l.Contains("canvas BoardView"));
            // Takes the second space-separated field after the '[' on the board's line and keeps
            // the part before the 'x'. Dividing it by 8 gives the side of one square.
            double size = double.Parse(line.Split('[')[1].Split(' ')[1].Split('x')[0]) / 8;
            // Example: for e2, x = (4 + 0.5) * size and y = ('8' - '2' + 0.5) * size = 6.5 * size,
            // so the rows are counted down from rank 8.
            Assert.Equal("", _phone.Execute($"touch {line.Split('.')[0].Trim()} {(square[0] - 'a' + 0.5) * size} {('8' - square[1] + 0.5) * size}"));
        }

        /// <summary>Taps the command-line tile and returns the entry's line once the popup shows.</summary>
        string OpenCommandLine()
        {
            Tap($"\"{CommonTexts.TileCmd}\"");
            // The popup stack is checked for up to about five seconds, then the entry's line is
            // taken from the listing.
            for (int i = 0; i < 100 && PopupNavigation.Instance.PopupStack.Count == 0; i++)
                Thread.Sleep(50);
            return Screen().Split('\n').First(l => l.Contains(" entry "));
        }

        /// <summary>
        /// Types the command into the command line's entry and executes it: the board shows, and
        /// back returns to the main screen.
        /// </summary>
        void Command(string command)
        {
            // A null command skips typing entirely, which tests execution with an entry that was
            // never typed into.
            var entry = OpenCommandLine();
            // Nothing typed leaves the entry's text null.
            if (command != null)
                Assert.Equal("", _phone.Execute($"type {entry.Split('.')[0].Trim()} {command}"));
            // Every command, known or not, is expected to bring up the board, so Until<MainBoard>
            // fails if executing it leaves the app anywhere else.
            Tap($"\"{CommonTexts.Execute}\"");
            Until<MainBoard>();
            Back<MainPage>();
        }

        void Back<TPage>()
        {
            // Back is sent only once the app takes input again, and the phone must answer it with
            // an empty string.
            for (int i = 0; i < 100 && !IOC.Resolve<IAppEnabling>().IsEnabled(); i++)
                Thread.Sleep(50);
            Assert.Equal("", _phone.Execute("back"));
            Until<TPage>();
        }

        static ChessPosition After(params string[] moves)
        {
            // Replays the UCI moves on a fresh game so the result can be compared with what a page
            // shows.
            var rules = new Rules();
            rules.NewGame(1);
            foreach (var uci in moves)
                rules.MakeMove(rules.GetMoveIndexFromUciCode(uci), 1);
            return rules.GetCurrentPosition();
        }

        /// <summary>Whether the position-list page comes to show the position after the moves.</summary>
        bool Shows(params string[] moves)
        {
            // Polls for about five seconds, because the page may still be moving to the position
            // when the test asks.
            for (int i = 0; i < 100; i++, Thread.Sleep(50))
                if (ChessPosition.SamePositions(After(moves), ((PositionListViewModel)_phone.MainPage.BindingContext).Rules.GetCurrentPosition()))
                    return true;
            return false;
        }

        [Fact]
        public void PositionListsAreMadeFilledAndRemovedFromTheCommandLine()
        {
            Start();
            // cpl makes a list named Endings, whose tile then appears on the main screen.
            Command("cpl Endings");
            Tap("\"Endings\"");
            Until<PositionListPage>();
            Assert.Contains("label \"Endings\"", Screen());
            Back<MainPage>();

            Tap($"\"{CommonTexts.GoToBoard}\"");
            Until<MainBoard>();
            // The move is made on the board itself, then addp saves the board's position into the
            // list. The second addp saves the position after 1.e4 e5.
            Touch("e2");
            Touch("e4");
            Back<MainPage>();
            Command("addp");
            Tap($"\"{CommonTexts.GoToBoard}\"");
            Until<MainBoard>();
            Touch("e7");
            Touch("e5");
            Back<MainPage>();
            Command("addp");

            Tap("\"Endings\"");
            Until<PositionListPage>();
            Assert.True(Shows("e2e4"));
            // Tapping this toolbar button moves the page from the first saved position to the
            // second.
            Tap("ToolbarButton \"\\uf054\"");
            Assert.True(Shows("e2e4", "e7e5"));
            Tap("ToolbarButton \"\\uf067\"");
            // The game must start from the position the list page showed.
            Until<PlayAgainstEnginePage>();
            var game = (PlayWithEngineViewModel)_phone.MainPage.BindingContext;
            Assert.True(ChessPosition.SamePositions(After("e2e4", "e7e5"), game.Rules.GetCurrentPosition()));
            Back<PositionListPage>();
            Back<MainPage>();

            // The shown position was the second: remp removes it.
            Command("remp");
            Tap("\"Endings\"");
            Until<PositionListPage>();
            // Only the position after e2e4 is left.
            Assert.Equal(new[] { true }, ((PositionListViewModel)_phone.MainPage.BindingContext).Positions.Select(p => ChessPosition.SamePositions(After("e2e4"), p)));
            Back<MainPage>();

            Command("rpl");
            // rpl deletes the list, so its tile is gone from the main screen.
            Assert.DoesNotContain("\"Endings\"", Screen());
            Assert.Empty(_phone.Errors);
        }

        [Fact]
        public void TheCommandLineClosesAndRunsOnlyWhatItKnows()
        {
            Start();
            OpenCommandLine();
            Back<MainPage>();

            // An empty entry and an unknown word must both still lead through the board and back
            // without errors.
            Command(null);
            Command("hello");
            Command("lb 500");
            // 100001 is rejected, so the 500 set by the command before it remains. The default of
            // 100 would only be read if the key had never been written.
            Command("lb 100001");
            Assert.Equal(500, IOC.Resolve<IPreferences>().ReadInt("sgdplb", 100));
            Assert.Empty(_phone.Errors);
        }

        [Fact]
        public void BackupAndRestoreWorkOnlyWithTheAdminPass()
        {
            // Binding to port 0 lets the system pick a free port, and the probe is stopped so the
            // server can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new Server.HostsServer(Path.Combine(_phone.DataDir, "server"), port);
            server.Start();
            try
            {
                // Set before Start, so the app is launched with this base address in its
                // environment.
                Environment.SetEnvironmentVariable("REMOTE_HOSTS_BASE", $"http://127.0.0.1:{port}");
                Start();
                Command("cpl Openings");
                Tap("\"Openings\"");
                Until<PositionListPage>();
                Back<MainPage>();
                // Without the pass, backup does nothing (and the app goes on).
                Command("backup");
                // After auth with the right pass, backup uploads the Openings list, and rpl then
                // deletes it locally.
                Command("auth secret");
                Command("backup");
                Command("rpl");
                Assert.DoesNotContain("\"Openings\"", Screen());

                Command("auth wrong");
                // Restoring with the wrong pass must not bring the list back; restoring with the
                // right pass must.
                Command("restore");
                Assert.DoesNotContain("\"Openings\"", Screen());
                Command("auth secret");
                Command("restore");
                Assert.Contains("\"Openings\"", Screen());
                Assert.Empty(_phone.Errors);
            }
            finally
            {
                // Stopping the server in finally frees its port even when an assert fails.
                server.Stop();
            }
        }
    }
}
