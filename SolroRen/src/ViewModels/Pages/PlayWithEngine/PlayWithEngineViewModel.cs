/*
 * Page model for playing against an engine. On construction it reads the PlayWithEngineSetup from
 * the temp dictionary, gets a standard engine to choose replies and a second engine that the move
 * maker uses. It also subscribes to board clicks. MakeFirstDraw must run before any click, because
 * it creates the move sequence and the board input. Every position change goes through
 * PiecesChangedWithMoveRequestAsync: it redraws, then asks the processor to let the engine move
 * when it is the engine's turn. Scrolling through moves redraws without asking the engine to move.
 */
using SolroRen.Board;
using SolroRen.Board.Implementations;
using SolroRen.Chess.Engines;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Chess.Internal.RulesCommons;
using SolroRen.Chess.Moves;
using SolroRen.Chess.Moves.Implementations;
using SolroRen.Graphics;
using SolroRen.Graphics.Board.Implementations;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Misc;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.UserInterface.Board;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Toolbar;
using SolroRen.ViewModels.Pages.PlayWithEngine.Playing;
using System.Drawing;
using System.Threading.Tasks;

namespace SolroRen.ViewModels.Pages.PlayWithEngine
{
    public class PlayWithEngineViewModel : IFullPage, IToolbarSupport, IShadingSupport, IBackButtonActionSupport
    {
        public IShadingBox ShadingBox { get; }

        public IToolbar Toolbar { get; }

        public IRules Rules { get; }

        public IBackButtonAction BackButtonAction { get; }

        private readonly ITempDictionary _tempDictionary;
        /// <summary>
        /// Completed exactly once, with true, by the first Refresh. This tells whoever passed it in
        /// that the board has been drawn.
        /// </summary>
        private readonly TaskCompletionSource<bool> _initCompleted;
        private readonly IBoardView _boardView;
        private readonly IEngine _standardEngine;
        private readonly IEngine _heumasEngine;
        private readonly IUserInterfaceRunner _userInterfaceRunner;
        private readonly IAppEnabling _appEnabling;

        private readonly PlayWithEngineSetup _setup;
        private IBoardInput _boardInput;
        private MoveSequence _moveSequence;

        /// <summary>
        /// True until the first Refresh. While true, redraws run on the calling thread instead of
        /// being posted to the UI thread.
        /// </summary>
        private bool _isFirstDraw = true;
        /// <summary>
        /// Set once the page has appeared. After the first draw, redraws are only posted to the UI
        /// thread when this is true.
        /// </summary>
        private bool _isPostAppearing;

        private readonly PlayWithEngineProcessor _engineProcessor;

        public PlayWithEngineViewModel(
        IShadingBox shadingBox,
        IAppEnabling appEnabling,
        TaskCompletionSource<bool> initCompleted,
        IUserInterfaceRunner userInterfaceRunner,
        IEngineProvider engineProvider,
        ITempDictionary tempDictionary,
        IBoardView boardView,
        IBoardSharing boardSharing,
        IThemeFactory<Color> themeFactory)
        {
            Rules = new Rules();
            _initCompleted = initCompleted;
            _boardView = boardView;
            _tempDictionary = tempDictionary;
            _standardEngine = engineProvider.GetEngine(EngineCreationReason.Standard);
            // Only the standard engine gets the playing translator; the second engine is used as
            // it comes.
            _standardEngine.SetPlayingTranslator();
            _heumasEngine = engineProvider.GetEngine(EngineCreationReason.Heumas);
            _userInterfaceRunner = userInterfaceRunner;
            _appEnabling = appEnabling;
            // The setup must be stored under this key before the page is created, because the cast
            // fails on anything else and every later step reads _setup.
            _setup = (PlayWithEngineSetup)_tempDictionary.GetTempData("PlayWithEnginePosition", null, false);
            Rules.SetPosition(_setup.Position);
            // The processor gets PiecesChangedWithMoveRequestAsync as its present callback. After
            // the engine plays, the board redraws and the turn check runs again.
            _engineProcessor = new PlayWithEngineProcessor(_appEnabling, Rules, _setup, _standardEngine, PiecesChangedWithMoveRequestAsync);

            ShadingBox = shadingBox;
            boardView.ClickEvent += SquareClick;
            var toolbar = new PlayWithEngineToolbar(this, boardSharing, themeFactory, _setup);
            Toolbar = toolbar;
            BackButtonAction = new BackButtonAction(toolbar.GoBackCommander, ShadingBox, appEnabling);
        }

        /// <summary>
        /// Redraw first so the user's move is visible before the engine search starts.
        /// PlayIfExpected returns at once when it is the user's turn.
        /// </summary>
        private async Task PiecesChangedWithMoveRequestAsync()
        {
            await PiecesChangedAsync();
            await _engineProcessor.PlayIfExpected();
        }

        private Task PiecesChangedAsync()
        {
            SafeRedraw();
            return Task.CompletedTask;
        }

        private void SelectionChanged(int selection)
        {
            _boardView.Update(BoardSelection.FromSelectedSquare(selection));
        }

        /// <summary>
        /// Marks the page as appeared so that later redraws are marshalled to the UI thread.
        /// </summary>
        public Task AppearingDrawAsync()
        {
            _boardView.OnFirstDraw();
            _isPostAppearing = true;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Resets the rules to the setup position and starts a fresh move sequence oriented by
        /// LookingOnWhite. The processor is then re-pointed at it, and that call sets the position
        /// again and enumerates moves.
        /// </summary>
        private void InitMoveSequence()
        {
            Rules.SetPosition(_setup.Position);
            _moveSequence = new MoveSequence(Rules, new NoTranslatingTranslator(), null, _setup.LookingOnWhite);
            _engineProcessor.InitializeBoard(_moveSequence);
        }

        /// <summary>
        /// Order matters. The move sequence must exist before the StandardMoveMaker that wraps it,
        /// and _boardInput must be set before the redraw, because Refresh casts it to clear the
        /// selection.
        /// </summary>
        public void MakeFirstDraw()
        {
            InitMoveSequence();
            _boardInput = new StandardMoveMaker(Rules, PromotionPieceAsync, PiecesChangedWithMoveRequestAsync, _moveSequence, _heumasEngine, _appEnabling, SelectionChanged);
            // Blocks until the orientation is presented, so the first Refresh draws on a board
            // that already faces the right way.
            _boardView.PresentAsync(BoardOrientation.FromBoolean(_moveSequence.LookingOnWhite)).Wait();
            PiecesChangedWithMoveRequestAsync();
        }

        /// <summary>
        /// The first call always refreshes on the calling thread. After that, a redraw before the
        /// page has appeared is dropped, and one after it is posted to the UI thread.
        /// </summary>
        private void SafeRedraw()
        {
            if (_isFirstDraw)
            {
                Refresh();
                return;
            }

            // Not first draw and not yet appeared: nothing is drawn.
            if (_isPostAppearing)
            {
                _userInterfaceRunner.RunOnUIThread(() =>
                {
                    Refresh();
                });
            }
        }

        /// <summary>
        /// Clears any highlighted square, then pushes the pieces from the current rules state to
        /// the board view.
        /// </summary>
        private void Refresh()
        {
            (_boardInput as StandardMoveMaker).RemoveSquareSelection();
            _boardView.Update(new BoardPieces(Rules.GetChessBoard()));

            // The flag guarantees SetResult runs only once, since a second SetResult on the same
            // source would throw.
            if (_isFirstDraw)
            {
                _isFirstDraw = false;
                _initCompleted.SetResult(true);
            }
        }

        /// <summary>
        /// Runs on a worker thread. It rebuilds the sequence, redraws and lets the engine open if
        /// the user views from the side not to move. Only then does it replace the board input for
        /// the new sequence.
        /// </summary>
        public Task CreateNewGameAsync(ICommanderDictionary _)
        {
            return Task.Run(async () =>
            {
                InitMoveSequence();
                await PiecesChangedWithMoveRequestAsync();
                _boardInput = new StandardMoveMaker(Rules, PromotionPieceAsync, PiecesChangedWithMoveRequestAsync, _moveSequence, _heumasEngine, _appEnabling, SelectionChanged);
            });
        }

        private Task<int> PromotionPieceAsync()
        {
            return Task.FromResult(Constants.PromotionToQueen);
        }

        /// <summary>
        /// Disables the app while the click is processed, so further input waits until the move and
        /// any engine reply have been handled.
        /// </summary>
        public async void SquareClick(int index)
        {
            _appEnabling.SetEnabled(false);
            await _boardInput.SquareClick(index);
            _appEnabling.SetEnabled(true);
        }

        /// <summary>
        /// Steps one move back in the sequence and loads that state into the rules. It only
        /// redraws, so the engine is not asked to move while scrolling.
        /// </summary>
        public Task GoToPrevMoveAsync(ICommanderDictionary _)
        {
            return Task.Run(async () =>
            {
                _moveSequence.Scroll(false);
                _moveSequence.UpdateBoardState(Rules);
                await PiecesChangedAsync();
            });
        }

        public Task GoToNextMoveAsync(ICommanderDictionary _)
        {
            return Task.Run(async () =>
            {
                _moveSequence.Scroll(true);
                _moveSequence.UpdateBoardState(Rules);
                await PiecesChangedAsync();
            });
        }

        /// <summary>
        /// Frees both engines. The toolbar's back commander calls this before leaving the page.
        /// </summary>
        public void Free()
        {
            _heumasEngine.Free();
            _standardEngine.Free();
        }
    }
}
