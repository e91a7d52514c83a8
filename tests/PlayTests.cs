using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AndroidDevice;
using SolroRen.Board;
using SolroRen.Board.Implementations;
using SolroRen.Chess.Engines;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Chess.Moves;
using SolroRen.Chess.Moves.Implementations;
using SolroRen.Graphics.Colors.Palettes;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Localization.Texts;
using SolroRen.Misc.Implementations;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.UserInterface.Board;
using SolroRen.ViewModels.Pages.PlayWithEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The game against the engine through its view model and move maker, with the board, the
    /// app's enabling and the engine replaced by recording fakes (the engine answers what the test
    /// gives it); then a short game against stockfish in the app on the device.
    /// </summary>
    public class PlayTests
    {
        private readonly Engine _engine = new Engine();
        private readonly Enabling _enabling = new Enabling();
        private readonly Board _board = new Board();
        private IRules _rules;
        private bool _lookingOnWhite;

        private static int Square(string name) => (name[1] - '1') * 8 + name[0] - 'a';

        private static ChessPosition After(params string[] moves)
        {
            var rules = new Rules();
            rules.NewGame(1);
            foreach (var uci in moves)
                rules.MakeMove(rules.GetMoveIndexFromUciCode(uci), 1);
            return rules.GetCurrentPosition();
        }

        private PlayWithEngineViewModel Start(ChessPosition position, bool lookingOnWhite)
        {
            var temp = new DefaultTempDictionary();
            temp.SetTempData("PlayWithEnginePosition", new PlayWithEngineSetup(position, lookingOnWhite, TargetPage.Board));
            var theme = new DefaultThemeFactory<System.Drawing.Color>(new ColorPaletteFactory(), c => c);
            theme.SetTheme(0);
            var viewModel = new PlayWithEngineViewModel(null, _enabling, new TaskCompletionSource<bool>(), new Runner(), new Engines(_engine),
                temp, _board, _board, theme);
            viewModel.MakeFirstDraw();
            viewModel.AppearingDrawAsync();
            _rules = viewModel.Rules;
            _lookingOnWhite = lookingOnWhite;
            return viewModel;
        }

        /// <summary>
        /// Taps the squares as the user would, then waits until it is the user's turn again, or
        /// the game's end, and the app takes taps again.
        /// </summary>
        private void Tap(params string[] squares)
        {
            foreach (var square in squares)
                _board.Click(Square(square));
            for (var i = 0; i < 500 && !(_enabling.IsEnabled() && (_rules.WhiteToMove == _lookingOnWhite || _rules.NumMoves == 0)); i++)
                Thread.Sleep(10);
        }

        [Fact]
        public async Task ANewGameStartsFromTheSetupPosition()
        {
            var viewModel = Start(ChessPosition.NewGamePosition(), true);
            _engine.Answers.Enqueue("e7e5");
            Tap("e2", "e4");
            Assert.True(_rules.WhiteToMove);

            await viewModel.CreateNewGameAsync(null);
            Assert.True(ChessPosition.SamePositions(ChessPosition.NewGamePosition(), _rules.GetCurrentPosition()));
            _engine.Answers.Enqueue("d7d5");
            Tap("d2", "d4");
            await viewModel.GoToPrevMoveAsync(null);
            await viewModel.GoToPrevMoveAsync(null);

            Assert.True(ChessPosition.SamePositions(ChessPosition.NewGamePosition(), _rules.GetCurrentPosition()));
        }

        [Fact]
        public void TheAppTakesNoTapsWhileTheEngineThinks()
        {
            Start(ChessPosition.NewGamePosition(), true);
            Tap("e2");
            var enables = _enabling.Enables;
            _engine.Thinking = new TaskCompletionSource<string>();

            _board.Click(Square("e4"));
            Assert.True(_engine.Asked.Wait(5000));
            Assert.False(_enabling.IsEnabled());
            Assert.Equal(enables, _enabling.Enables);

            _engine.Thinking.SetResult("e7e5");
            Tap();
            Assert.True(_enabling.IsEnabled());
            Assert.True(ChessPosition.SamePositions(After("e2e4", "e7e5"), _rules.GetCurrentPosition()));
        }

        [Fact]
        public void WithNoMoveLeftForTheEngineTheAppStaysUsable()
        {
            Start(After("f2f3", "e7e5", "g2g4"), false);
            Tap("d8", "h4");

            Assert.Equal(0, _rules.NumMoves);
            Assert.Equal(0, _engine.Asked.CurrentCount);
            Assert.True(_enabling.IsEnabled());
        }

        [Fact]
        public async Task TheHintEnginesChoiceIsPlayedAndNoAnswerPlaysNothing()
        {
            var rules = new Rules();
            rules.NewGame(1);
            var moveSequence = new MoveSequence(rules, new NoTranslatingTranslator(), null, true);
            var moveMaker = new StandardMoveMaker(rules, () => Task.FromResult(1), () => Task.CompletedTask, moveSequence, _engine, _enabling, null);

            _engine.Answers.Enqueue("");
            await moveMaker.SquareClick(Square("c3"));
            Assert.True(_enabling.IsEnabled());
            Assert.True(ChessPosition.SamePositions(ChessPosition.NewGamePosition(), rules.GetCurrentPosition()));

            _engine.Answers.Enqueue("b1c3");
            await moveMaker.SquareClick(Square("c3"));
            Assert.True(_enabling.IsEnabled());
            Assert.True(ChessPosition.SamePositions(After("b1c3"), rules.GetCurrentPosition()));
        }

        /// <summary>
        /// The number `screen` gives the first element whose line holds the text, once it shows.
        /// </summary>
        private static string Element(Phone phone, string text)
        {
            for (var i = 0; i < 100; i++)
            {
                var line = phone.Execute("screen").Split('\n').FirstOrDefault(l => l.Contains(text));
                if (line != null)
                    return line.Split('.')[0].Trim();
                Thread.Sleep(100);
            }
            throw new TimeoutException(text + " does not show");
        }

        /// <summary>
        /// Touches the middle of a square on the board, element 1 of the play page, 347 units wide.
        /// </summary>
        private static string Touch(Phone phone, int square, bool lookingOnWhite)
        {
            var s = lookingOnWhite ? square : 63 - square;
            return phone.Execute($"touch 1 {(s % 8 + 0.5) * 347 / 8:0} {(7 - s / 8 + 0.5) * 347 / 8:0}");
        }

        /// <summary>
        /// Waits until the engine has answered: the user is to move and the app takes taps.
        /// </summary>
        private static void WaitForUsersTurn(Phone phone, IRules rules, bool lookingOnWhite)
        {
            for (var i = 0; i < 100 && !(rules.WhiteToMove == lookingOnWhite && phone.MainPage.IsEnabled); i++)
                Thread.Sleep(100);
            Assert.Equal(lookingOnWhite, rules.WhiteToMove);
        }

        /// <summary>
        /// From the board's menu to the play page, once its shading has ended.
        /// </summary>
        private static IRules OpenPlayPage(Phone phone, string menuItem)
        {
            // The board takes no taps while it draws: the menu is tapped until it takes one.
            var menu = "tap " + Element(phone, "\\uf0c9");
            for (var i = 0; i < 50 && phone.Execute(menu) == "not enabled\n"; i++)
                Thread.Sleep(100);
            phone.Execute("tap " + Element(phone, menuItem));
            Element(phone, "\\uf017");
            phone.Execute("wait 2000");
            return ((PlayWithEngineViewModel)phone.MainPage.BindingContext).Rules;
        }

        /// <summary>
        /// The user plays the first legal move by touching its squares; the app takes no taps
        /// until stockfish has answered.
        /// </summary>
        private static void PlayFirstMove(Phone phone, IRules rules, bool lookingOnWhite)
        {
            var end = rules.GetEndSquare(0);
            Touch(phone, rules.GetStartSquare(0), lookingOnWhite);
            if (rules.WhiteToMove == lookingOnWhite)
                Touch(phone, end, lookingOnWhite);
            Assert.NotEqual(lookingOnWhite, rules.WhiteToMove);
            Assert.False(phone.MainPage.IsEnabled);
            WaitForUsersTurn(phone, rules, lookingOnWhite);
        }

        [Fact]
        public void AShortGameAgainstStockfishFromTheBoardsMenu()
        {
            using var phone = new Phone(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            phone.Start();
            phone.Execute("tap " + Element(phone, CommonTexts.GoToBoard));
            var rules = OpenPlayPage(phone, CommonTexts.PlayWithWhiteAgainstEngine);

            // With nothing selected, c3 is reached by two white moves: the hint engine plays one.
            Touch(phone, Square("c3"), true);
            WaitForUsersTurn(phone, rules, true);
            Assert.Equal(1, rules.GetChessBoard()[Square("c3")] % 2);
            var positions = new List<ChessPosition> { rules.GetCurrentPosition() };
            PlayFirstMove(phone, rules, true);
            positions.Add(rules.GetCurrentPosition());

            // Previous and next step through the game, and the engine stays silent.
            phone.Execute("tap " + Element(phone, "\\uf053"));
            phone.Execute("wait 1500");
            Assert.False(rules.WhiteToMove);
            phone.Execute("tap " + Element(phone, "\\uf053"));
            phone.Execute("wait 500");
            Assert.True(ChessPosition.SamePositions(positions[0], rules.GetCurrentPosition()));
            phone.Execute("tap " + Element(phone, "\\uf054"));
            phone.Execute("tap " + Element(phone, "\\uf054"));
            phone.Execute("wait 500");
            Assert.True(ChessPosition.SamePositions(positions[1], rules.GetCurrentPosition()));

            phone.Execute("tap " + Element(phone, "\\uf067"));
            phone.Execute("wait 500");
            Assert.True(ChessPosition.SamePositions(ChessPosition.NewGamePosition(), rules.GetCurrentPosition()));

            // Back to the board; playing black, stockfish moves first on the turned board.
            phone.Execute("tap " + Element(phone, "\\uf060"));
            Element(phone, "\\uf1c0");
            rules = OpenPlayPage(phone, CommonTexts.PlayWithBlackAgainstEngine);
            WaitForUsersTurn(phone, rules, false);
            PlayFirstMove(phone, rules, false);
            Assert.Empty(phone.Errors);
        }

        private class Runner : IUserInterfaceRunner
        {
            public void RunOnUIThread(Action a) => a();
        }

        /// <summary>
        /// Disables nest, as in the app: it takes taps only when every disable has been undone.
        /// </summary>
        private class Enabling : IAppEnabling
        {
            private int _counter;
            public int Enables;

            public void SetEnabled(bool enabled)
            {
                lock (this)
                {
                    _counter += enabled ? -1 : 1;
                    Enables += enabled ? 1 : 0;
                }
            }

            public bool IsEnabled()
            {
                lock (this)
                    return _counter == 0;
            }
        }

        private class Board : IBoardView, IBoardSharing
        {
            public event BoardClickInfo ClickEvent;
            public void Click(int square) => ClickEvent(square);
            public void Update(params object[] itemsToPaint) { }
            public Task PresentAsync(object item) => Task.CompletedTask;
            public Task BackgroundInitializationAsync() => Task.CompletedTask;
            public void OnFirstDraw() { }
            public void Free() { }
            public Task ShareBoardImage() => Task.CompletedTask;
        }

        private class Engines : IEngineProvider
        {
            private readonly Engine _engine;
            public Engines(Engine engine) => _engine = engine;
            public List<IInstalledEngine> AvailableEngines { get; } = new List<IInstalledEngine>();
            public string DesiredEngineName => null;
            public void Refresh() { }
            public IEngine GetEngine(EngineCreationReason creationReason) => _engine;
            public void SetNewDesiredEngine(int index) { }
        }

        /// <summary>
        /// Answers each search with the next queued move, or, while Thinking is set, when the test
        /// completes it.
        /// </summary>
        private class Engine : IEngine
        {
            public readonly Queue<string> Answers = new Queue<string>();
            public readonly SemaphoreSlim Asked = new SemaphoreSlim(0);
            public TaskCompletionSource<string> Thinking;

            public bool Initialized => true;

            public Task<string> GoTime(int milliseconds)
            {
                Asked.Release();
                return Thinking?.Task ?? Task.FromResult(Answers.Dequeue());
            }

            public Task<string> SendCandidates(List<string> heumasCandidates, int milliseconds) => Task.FromResult(Answers.Dequeue());
            public void SetTranslator(IEngineTranslator translator) { }
            public void SetPlayingTranslator() { }
            public void GoInfinite() { }
            public void SendUciLine() { }
            public void SetEnergy(EngineEnergy energy) { }
            public void SetMultiPV(int pvCount) { }
            public void SetPosition(IRules rules) { }
            public void Stop() { }
            public void Free() { }
        }
    }
}
