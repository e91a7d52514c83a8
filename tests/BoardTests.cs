using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using AndroidDevice;
using SolroRen.Chess.Engines;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Localization.Texts;
using SolroRen.Misc.Speed;
using SolroRen.ViewModels.Pages.MainBoard;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The analysis board through the device, as a user plays on it, and the engine panel's lines
    /// from stockfish.
    /// </summary>
    public class BoardTests
    {
        const string Previous = "\"\\uf053\"";

        static ChessPosition After(params string[] moves)
        {
            var rules = new Rules();
            rules.NewGame(1);
            foreach (var uci in moves)
                rules.MakeMove(rules.GetMoveIndexFromUciCode(uci), 1);
            return rules.GetCurrentPosition();
        }

        static IRules BoardRules(Phone phone) => ((MainBoardViewModel)phone.MainPage.BindingContext).Rules;

        /// <summary>The screen once it shows what the test waits for (the last one seen otherwise).</summary>
        static string WaitFor(Phone phone, Func<string, bool> shown)
        {
            string screen = "";
            for (int i = 0; i < 150 && !shown(screen); i++)
            {
                Thread.Sleep(100);
                screen = phone.Execute("screen");
            }
            return screen;
        }

        /// <summary>Taps the first listed view with the text, once the app takes taps.</summary>
        static void Tap(Phone phone, string screen, string what)
        {
            var line = screen.Split('\n').First(l => l.Contains(what));
            for (int i = 0; i < 50 && phone.Execute("tap " + line.Split('.')[0].Trim()) == "not enabled\n"; i++)
                Thread.Sleep(100);
        }

        static string OpenTheBoard(Phone phone)
        {
            Tap(phone, WaitFor(phone, s => s.Contains(CommonTexts.GoToBoard)), CommonTexts.GoToBoard);
            return WaitFor(phone, s => s.Contains("canvas BoardView") && s.Contains("tappable BoxView"));
        }

        /// <summary>Touches the squares on the board (white at the bottom), one after another.</summary>
        static void Touch(Phone phone, string screen, params string[] squares)
        {
            var line = screen.Split('\n').First(l => l.Contains("canvas BoardView"));
            double size = double.Parse(Regex.Match(line, @" (\d+)x").Groups[1].Value) / 8;
            foreach (var square in squares)
                phone.Execute($"touch {line.Split('.')[0].Trim()} {(square[0] - 'a' + 0.5) * size:0} {(8 - (square[1] - '1') - 0.5) * size:0}");
        }

        /// <summary>The move list: the labels listed right after the board, before the book or engine rows.</summary>
        static string[] Moves(string screen) => screen.Split('\n')
            .SkipWhile(l => !l.Contains("canvas BoardView")).Skip(1)
            .TakeWhile(l => Regex.IsMatch(l, @"^ *\d+\. label ""[^""]*[^.""]"" "))
            .Select(l => l.Split('"')[1]).ToArray();

        static string WaitForMoves(Phone phone, params string[] moves) =>
            WaitFor(phone, s => Moves(s).SequenceEqual(moves));

        static void WaitForPosition(Phone phone, ChessPosition position)
        {
            for (int i = 0; i < 300 && !ChessPosition.SamePositions(position, BoardRules(phone).GetCurrentPosition()); i++)
                Thread.Sleep(50);
            Assert.True(ChessPosition.SamePositions(position, BoardRules(phone).GetCurrentPosition()));
        }

        [Fact]
        public void MovesByTouchStepBackAndAMoveAfterwardsReplacesTheRest()
        {
            using var phone = new Phone(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            phone.Start();
            string board = OpenTheBoard(phone);
            Assert.Empty(Moves(board));

            // A pawn with two moves is selected first; the pawn on e4 has one move and plays it.
            Touch(phone, board, "e2", "e4", "g8", "f6", "e4", "d7", "d5", "e5", "d6");
            board = WaitForMoves(phone, "e4", "Nf6", "e5", "d5", "exd6");
            WaitForPosition(phone, After("e2e4", "g8f6", "e4e5", "d7d5", "e5d6"));

            // An illegal target leaves the position.
            Touch(phone, board, "b8", "b4");
            Thread.Sleep(300);
            WaitForPosition(phone, After("e2e4", "g8f6", "e4e5", "d7d5", "e5d6"));

            Tap(phone, board, Previous);
            WaitForPosition(phone, After("e2e4", "g8f6", "e4e5", "d7d5"));
            Touch(phone, board, "g1", "f3");
            board = WaitForMoves(phone, "e4", "Nf6", "e5", "d5", "Nf3");
            WaitForPosition(phone, After("e2e4", "g8f6", "e4e5", "d7d5", "g1f3"));

            Tap(phone, board, "label \"Nf6\"");
            WaitForPosition(phone, After("e2e4", "g8f6"));
            Assert.Equal(new[] { "e4", "Nf6", "e5", "d5", "Nf3" }, Moves(phone.Execute("screen")));
            Assert.Empty(phone.Errors);
        }

        /// <summary>The engine rows on the screen: number, evaluation and the line's moves.</summary>
        static string[][] EngineLines(string screen)
        {
            var lines = screen.Split('\n');
            return Enumerable.Range(0, lines.Length)
                .Where(i => Regex.IsMatch(lines[i], @"label ""\d\.""") && i + 2 < lines.Length)
                .Select(i => new[] { lines[i], lines[i + 1], lines[i + 2] }.Select(l => l.Split('"').ElementAtOrDefault(1) ?? "").ToArray())
                .ToArray();
        }

        const string Evaluation = @"^(-?#\d+|[+-]\d+\.\d\d)$";

        static bool Shows(string screen, int count) =>
            EngineLines(screen).Length == count && EngineLines(screen).All(l => Regex.IsMatch(l[1], Evaluation) && l[2].Contains(' '));

        [Fact]
        public void TheEnginePanelShowsFiveLinesAndThePowerButtonKeepsItsChoiceForThePage()
        {
            using var phone = new Phone(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            // The data files are there (sparse), so the floating button is the engine's power.
            var appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            foreach (var (name, size) in new[] { ("Maneuvers.cmn", 533605161L), ("RndPos4.rpd", 88710010L), ("Selectivity.dat", 48321500L) })
                using (var file = File.Create(Path.Combine(appData, name)))
                    file.SetLength(size);
            phone.Start();
            string board = OpenTheBoard(phone);

            // Out of the book: five lines of stockfish, each with an evaluation and two moves or more.
            Touch(phone, board, "a2", "a3");
            board = WaitFor(phone, s => Shows(s, 5));
            var lines = EngineLines(board);
            Assert.Equal(new[] { "1.", "2.", "3.", "4.", "5." }, lines.Select(l => l[0]));
            Assert.All(lines, l => Assert.Matches(Evaluation, l[1]));
            Assert.All(lines, l => Assert.Matches(@"^([KQRBN]?[a-h]?[1-8]?x?[a-h][1-8](=[QRBN])?[+#]?|O-O(-O)?[+#]?)( \S+)+$", l[2]));

            // Five lines, five stronger, then one line.
            Tap(phone, board, "tappable BoxView");
            board = WaitFor(phone, s => Shows(s, 5));
            Tap(phone, board, "tappable BoxView");
            board = WaitFor(phone, s => Shows(s, 1));
            Assert.True(Shows(board, 1));

            phone.Execute("back");
            board = OpenTheBoard(phone);
            board = WaitFor(phone, s => Shows(s, 1));
            Assert.True(Shows(board, 1));

            // One line stronger, then stopped: no lines.
            Tap(phone, board, "tappable BoxView");
            board = WaitFor(phone, s => Shows(s, 1));
            Tap(phone, board, "tappable BoxView");
            Assert.Empty(EngineLines(WaitFor(phone, s => EngineLines(s).Length == 0)));
            Assert.Empty(phone.Errors);
        }

        /// <summary>Holds the first published line until the test lets it go.</summary>
        class HeldArray : ISyncArrayService<DefaultEngineAnalysisInfo>
        {
            public readonly ManualResetEventSlim Release = new ManualResetEventSlim();
            public readonly ManualResetEventSlim Holding = new ManualResetEventSlim();
            public DefaultEngineAnalysisInfo[] Items;
            public void SetItemsCount(int newCount) => Items = new DefaultEngineAnalysisInfo[newCount];
            public void SetItem(int index, DefaultEngineAnalysisInfo value)
            {
                if (value != null && !Holding.IsSet)
                {
                    Holding.Set();
                    Release.Wait(5000);
                }
                Items[index] = value;
            }
            public void Free() { }
        }

        [Fact]
        public void AMateInOneOfASingleMoveShowsWhicheverLineStartedTheTranslation()
        {
            var position = After("e2e4", "e7e5", "f1c4", "b8c6", "d1h5", "g8f6");
            var array = new HeldArray();
            var translator = new DefaultUCITranslator("RNBQK", array, 5, 8);

            // The second line's mate in one arrives while the first line is being published.
            translator.Translate(position, "info depth 3 multipv 1 score cp 140 pv h5g5 f6e4");
            Assert.True(array.Holding.Wait(5000));
            translator.Translate(position, "info depth 3 multipv 2 score mate 1 pv h5f7");
            array.Release.Set();

            for (int i = 0; i < 100 && array.Items[1] == null; i++)
                Thread.Sleep(20);
            Assert.Equal("Qxf7#", array.Items[1]?.TranslatedLine);
            Assert.Equal("#1", array.Items[1].EvaluationString);
        }
    }
}
