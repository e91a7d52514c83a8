using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using SolroRen.Board;
using SolroRen.Board.Implementations;
using SolroRen.Chess.Engines;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Chess.Moves;
using SolroRen.Chess.Moves.Implementations;
using SolroRen.Graphics.Colors.Palettes;
using SolroRen.Graphics.Colors.Themes.Factories;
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
    /// app's enabling and the engine replaced by recording fakes: the engine answers what the test
    /// gives it.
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
            Thread.Sleep(50);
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

            public Task<string> GoTime(int miliseconds)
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
