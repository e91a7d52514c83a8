using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AlienForms.Pages.BookInfoPage;
using AlienForms.Pages.GameReplay;
using AlienForms.Pages.MainBoardPage;
using AlienForms.Pages.PlayAgainstEngine;
using AndroidDevice;
using DataMaker;
using SkiaSharp;
using SolroRen.Chess.Internal;
using SolroRen.Localization.Texts;
using SolroRen.Services;
using SolroRen.ViewModels.Pages.GameReplay;
using SolroRen.ViewModels.Pages.PlayWithEngine;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The book-info page and the replay of a master game, opened from the board through the
    /// device, on the shipped book and master base with the data files in the app-data folder.
    /// </summary>
    public class BookInfoTests
    {
        /// <summary>
        /// Boots the app with the data-files page's downloads in place and opens the board.
        /// </summary>
        private static Phone BootOnTheBoard(string data)
        {
            var phone = new Phone(data);
            Maker.Write(Path.Combine(data, "made"));
            foreach (var file in new[] { "Selectivity.dat", "Maneuvers.cmn", "RndPos4.rpd" })
                File.Move(Path.Combine(data, "made", "server", "storage.example", "download", file), Path.Combine(data, ".config", file));
            phone.Start();
            Tap<MainBoard>(phone, CommonTexts.GoToBoard);
            return phone;
        }

        /// <summary>
        /// The screen's lines once one holds the text.
        /// </summary>
        private static string[] Shown(Phone phone, string text)
        {
            for (var i = 0; i < 100; i++)
            {
                var lines = phone.Execute("screen").Split('\n');
                if (lines.Any(l => l.Contains(text)))
                    return lines;
                Thread.Sleep(100);
            }
            throw new TimeoutException(text + " does not show");
        }

        /// <summary>
        /// Taps the first element whose line holds the text, once the app takes taps, lets the
        /// button's animation and its work run, and waits for page T.
        /// </summary>
        private static void Tap<T>(Phone phone, string text) where T : Page
        {
            var number = Shown(phone, text).First(l => l.Contains(text)).Split('.')[0].Trim();
            for (var i = 0; i < 100 && phone.Execute("tap " + number) == "not enabled\n"; i++)
                Thread.Sleep(100);
            phone.Execute("wait 500");
            Showing<T>(phone);
        }

        private static void Back<T>(Phone phone) where T : Page
        {
            phone.Execute("back");
            Showing<T>(phone);
        }

        /// <summary>
        /// Waits until page T shows and the app takes input again (its shading is over).
        /// </summary>
        private static void Showing<T>(Phone phone) where T : Page
        {
            for (var i = 0; i < 100 && !(phone.MainPage is T && IOC.Resolve<IAppEnabling>().IsEnabled()); i++)
                Thread.Sleep(100);
            Assert.IsType<T>(phone.MainPage);
            Assert.True(IOC.Resolve<IAppEnabling>().IsEnabled());
        }

        /// <summary>
        /// The board's picture, as the screen shows it once its pieces and arrows have settled.
        /// </summary>
        private static SKBitmap Board(Phone phone)
        {
            phone.Execute("wait 1000");
            var file = phone.Execute("screen").Split('\n').Single(l => l.StartsWith("screen: ")).Substring(8);
            using var screen = SKBitmap.Decode(file);
            var board = new SKBitmap();
            screen.ExtractSubset(board, SKRectI.Create(18, 18, 1041, 1041));
            return board.Copy();
        }

        /// <summary>
        /// Whether an arrow is drawn on the board halfway between two squares (a1 = 0, White at
        /// the bottom): there the picture is bluer than any square or piece.
        /// </summary>
        private static bool Arrow(SKBitmap board, int from, int to)
        {
            var color = board.GetPixel((int)((from % 8 + to % 8 + 1) * 1041 / 16.0), (int)((15 - from / 8 - to / 8) * 1041 / 16.0));
            return color.Blue > color.Red + 60;
        }

        private static bool Same(SKBitmap a, SKBitmap b) => a.Bytes.SequenceEqual(b.Bytes);

        private static int Square(string name) => (name[1] - '1') * 8 + name[0] - 'a';

        [Fact]
        public void AfterE4TheBookInfoShowsItsMasterGamesAndTheNetworkTipsInTurn()
        {
            using (var phone = BootOnTheBoard(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())))
            {
                Tap<MainBoard>(phone, "tappable Grid \"e4\"");
                Tap<BookInfo>(phone, "tappable BoxView");

                var screen = string.Join("\n", Shown(phone, "Arvidsen - Belova"));
                Assert.Contains("label \"47% e5 Nf3 Nc6 Bb5 a6 Ba4\"", screen);
                Assert.Contains("tappable Grid \"Arvidsen - Belova\" \"2003\" \"e5 Nf3 Nc6 Bb5 a6 Ba4... 0-1\"", screen);
                Assert.Contains("tappable Grid \"Eskola - Ferrant\" \"2007\" \"c5 Nf3 d6 d4 cxd4 Nxd4... ½-½\"", screen);
                Assert.DoesNotContain("Garza - Dunmore", screen);

                // Both network tips lie on 1.e4 lines: each tap shows the next, then the first again.
                Tap<BookInfo>(phone, "\\uf362");
                Tap<BookInfo>(phone, CommonTexts.BookInfoTileLeelaTip);
                var first = Board(phone);
                Tap<BookInfo>(phone, CommonTexts.BookInfoTileLeelaTip);
                var second = Board(phone);
                Tap<BookInfo>(phone, CommonTexts.BookInfoTileLeelaTip);
                Assert.True(Same(first, Board(phone)));
                Assert.False(Same(first, second));
                Assert.True(Arrow(first, Square("b5"), Square("c6")));
                Assert.False(Arrow(second, Square("b5"), Square("c6")));
                Assert.True(Arrow(second, Square("b8"), Square("c6")));

                Back<MainBoard>(phone);
                Assert.Empty(phone.Errors);
            }
        }

        [Fact]
        public void AMasterGameReplaysFromTheBookInfoAndPlaysOnFromItsShownPosition()
        {
            var data = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var requests = new List<string>();
            Action<string> requested = requests.Add;
            EssentialsDevice.Requested += requested;
            try
            {
                using var phone = BootOnTheBoard(data);
                Tap<BookInfo>(phone, "tappable BoxView");
                Tap<GameReplayPage>(phone, "tappable Grid \"Arvidsen - Belova\" \"2003\"");
                var replay = (GameReplayViewModel)phone.MainPage.BindingContext;
                var moves = new[] { "e4", "e5", "Nf3", "Nc6", "Bb5", "a6", "Ba4", "Nf6", "O-O", "Be7" };
                var labels = Shown(phone, "label \"0-1\"").Where(l => l.Contains(". label \"") && !l.Contains("\\u")).Take(12).Select(l => l.Substring(5, l.IndexOf(" [") - 5));
                Assert.Equal(new[] { "Arvidsen 2740 - Belova 2530", "  " }.Concat(moves).Select(m => $"label \"{m}\""), labels);

                Tap<GameReplayPage>(phone, "label \"Nf3\"");
                Assert.True(ChessPosition.SamePositions(DataFixture.After("e2e4 e7e5 g1f3").GetCurrentPosition(), replay.Rules.GetCurrentPosition()));
                Tap<GameReplayPage>(phone, "\\uf054");
                Tap<GameReplayPage>(phone, "\\uf054");
                Tap<GameReplayPage>(phone, "\\uf053");
                var shown = DataFixture.After("e2e4 e7e5 g1f3 b8c6").GetCurrentPosition();
                Assert.True(ChessPosition.SamePositions(shown, replay.Rules.GetCurrentPosition()));

                Tap<GameReplayPage>(phone, "\\uf0c9");
                Tap<GameReplayPage>(phone, CommonTexts.ShareBoardAsImage);
                for (var i = 0; i < 50 && requests.Count == 0; i++)
                    Thread.Sleep(100);
                Assert.Contains("share-file " + Path.Combine(data, "Documents", "TmpBoard.png"), requests);
                Tap<GameReplayPage>(phone, "\\uf0c9");
                Tap<PlayAgainstEnginePage>(phone, CommonTexts.PlayWithWhiteAgainstEngine);
                var play = ((PlayWithEngineViewModel)phone.MainPage.BindingContext).Rules;
                Assert.True(ChessPosition.SamePositions(shown, play.GetCurrentPosition()));

                // The replay page is built anew on a busy phone, its list ready only after the
                // page's first draw: its moves show all the same.
                var busy = Enumerable.Range(0, 4 * Environment.ProcessorCount).Select(_ => Task.Run(() => Thread.Sleep(1000))).ToArray();
                Back<GameReplayPage>(phone);
                Task.WaitAll(busy);
                Shown(phone, "label \"Be7\"");
                Tap<GameReplayPage>(phone, "\\uf067");
                Assert.True(ChessPosition.SamePositions(ChessPosition.NewGamePosition(), ((GameReplayViewModel)phone.MainPage.BindingContext).Rules.GetCurrentPosition()));
                Back<BookInfo>(phone);
                Back<MainBoard>(phone);
                Assert.Empty(phone.Errors);
            }
            finally
            {
                EssentialsDevice.Requested -= requested;
            }
        }
    }
}
