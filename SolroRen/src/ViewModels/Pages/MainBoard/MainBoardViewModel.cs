using SolroRen.Board;
using SolroRen.Board.Calculations.Book.Implementations;
using SolroRen.Board.Implementations;
using SolroRen.Chess.Book;
using SolroRen.Chess.Book.Implementations;
using SolroRen.Chess.Database;
using SolroRen.Chess.Database.FastGames;
using SolroRen.Chess.Engines;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Chess.Internal.RulesCommons;
using SolroRen.Chess.Moves;
using SolroRen.Chess.Moves.Implementations;
using SolroRen.Graphics;
using SolroRen.Graphics.Board.Implementations;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Localization.Texts;
using SolroRen.Misc;
using SolroRen.Misc.Speed;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.UserInterface.Board;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Common;
using SolroRen.UserInterface.ListView;
using SolroRen.UserInterface.Toolbar;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

namespace SolroRen.ViewModels.Pages.MainBoard
{
    /// <summary>
    /// The analysis board: moves by clicking squares or book moves, the move list, the book lines
    /// while the position is in the book and the engine lines otherwise. The page is built once for
    /// the app's life, so the engines are taken each time it appears and freed when it is left.
    /// </summary>
    public class MainBoardViewModel : IFullPage, IToolbarSupport, IShadingSupport, IBackButtonActionSupport, INotifyPropertyChanged
    {
        private const string PAGE_NAME = "MainBoard";
        private const string SAVED_MOVES_KEY = "mabovm";
        private const int ENGINE_LINES = 5;
        private const int ENGINE_LINE_MOVES = 8;

        public event PropertyChangedEventHandler PropertyChanged;

        public IShadingBox ShadingBox { get; }

        public IToolbar Toolbar { get; }

        public IRules Rules { get; }

        public IBackButtonAction BackButtonAction { get; }

        private readonly IAppEnabling _appEnabling;
        private readonly IUserInterfaceRunner _userInterfaceRunner;
        private readonly IEngineProvider _engineProvider;
        private readonly IPreferences _preferences;
        private readonly ITempDictionary _tempDictionary;
        private readonly Action<int> _clearEngineOutput;
        private readonly TaskCompletionSource<bool> _initCompleted;
        private readonly IListView _lvBook;
        private readonly ISelectableListView _lvMoves;
        private readonly IChameleonView _floatingButton;
        private readonly IBoardView _boardView;

        private readonly DefaultUCITranslator _uciTranslator;
        private readonly DetailedBookInfoProvider _bookInfoProvider;

        private MoveSequence _moveSequence;
        private StandardMoveMaker _boardInput;
        private IEngine _standardEngine;
        private IEngine _heumasEngine;

        private bool _isFirstDraw = true;
        private bool _isPostAppearing;
        private bool _isAppeared;
        private bool _bookVisibility;

        /// <summary>
        /// True while the position is in the book: the page shows the book list instead of the
        /// engine lines.
        /// </summary>
        public bool BookVisibility
        {
            get => _bookVisibility;
            private set
            {
                if (_bookVisibility == value)
                    return;

                _bookVisibility = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(BookVisibility)));
            }
        }

        /// <summary>
        /// The book's signature index of the shown position, valid while BookVisibility is true.
        /// </summary>
        public int BookSignatureIndex => _bookInfoProvider.GetLastSignatureIndex();

        /// <summary>
        /// Null until the page has appeared and after it is freed.
        /// </summary>
        public EngineAnalysisActivator EngineAnalysisActivator { get; private set; }

        public MainBoardViewModel(
        IShadingBox shadingBox,
        IAppEnabling appEnabling,
        IBitTree book,
        IUserInterfaceRunner userInterfaceRunner,
        IEngineProvider engineProvider,
        IGameDatabases gameDatabases,
        IPreferences preferences,
        IAppLiveCycle appLiveCycle,
        ITempDictionary tempDictionary,
        ISyncArrayService<DefaultEngineAnalysisInfo> syncArrayService,
        Action<int> clearEngineOutput,
        TaskCompletionSource<bool> initCompleted,
        IListView lvBook,
        ISelectableListView lvMoves,
        IChameleonView floatingButton,
        IBoardView boardView,
        IBoardSharing boardSharing,
        IThemeFactory<Color> themeFactory)
        {
            ShadingBox = shadingBox;
            _appEnabling = appEnabling;
            _userInterfaceRunner = userInterfaceRunner;
            _engineProvider = engineProvider;
            _preferences = preferences;
            _tempDictionary = tempDictionary;
            _clearEngineOutput = clearEngineOutput;
            _initCompleted = initCompleted;
            _lvBook = lvBook;
            _lvMoves = lvMoves;
            _floatingButton = floatingButton;
            _boardView = boardView;

            Rules = new Rules();
            InitMoveSequence();

            // The translator sets the array's size, which must happen before the array's first
            // tick; it outlives the engines, which get it each time the page appears.
            _uciTranslator = new DefaultUCITranslator(CommonTexts.RNBQK, syncArrayService, ENGINE_LINES, ENGINE_LINE_MOVES);
            _bookInfoProvider = new DetailedBookInfoProvider(book, new DetailedBookLinesProcessor(book, gameDatabases.MasterBase, new AlgebraicLanguageTranslator(CommonTexts.RNBQK)));

            boardView.ClickEvent += SquareClick;
            lvMoves.ClickEvent += MoveClick;
            lvBook.ClickEvent += BookClick;
            appLiveCycle.Sleep += OnSleep;
            appLiveCycle.Resume += OnResume;

            var toolbar = new MainBoardToolbar(this, boardSharing, themeFactory, tempDictionary, engineProvider);
            Toolbar = toolbar;
            BackButtonAction = new BackButtonAction(toolbar.GoBackCommander, shadingBox, appEnabling);
        }

        /// <summary>
        /// A new sequence starts from the position Rules holds; the command line reads it under
        /// "MainBoardMoveSequence".
        /// </summary>
        private void InitMoveSequence()
        {
            Rules.NewGame(Constants.EnumerateAlgebraicMoves);
            _moveSequence = new MoveSequence(Rules, new AlgebraicLanguageTranslator(CommonTexts.RNBQK), _preferences, true);
            _tempDictionary.SetTempData(TempDictionaryKeys.MainBoardMoveSequence, _moveSequence);
            InitMoveMaker();
        }

        /// <summary>
        /// The move maker holds the sequence and the heumas engine, so it is rebuilt when either
        /// changes.
        /// </summary>
        private void InitMoveMaker()
        {
            if (_heumasEngine != null)
                _boardInput = new StandardMoveMaker(Rules, PromotionPieceAsync, PiecesChangedAsync, _moveSequence, _heumasEngine, _appEnabling, SelectionChanged);
        }

        public void MakeFirstDraw()
        {
            _boardView.Update(BoardOrientation.FromBoolean(_moveSequence.LookingOnWhite));
            Refresh();
        }

        /// <summary>
        /// Runs each time the page is uncovered. The engines are taken again after the page was
        /// left (another page may have freed them), moves saved by the player search become the
        /// board's game, and the redraw starts the analysis.
        /// </summary>
        public Task AppearingDrawAsync()
        {
            _lvBook.OnFirstDraw();
            _lvMoves.OnFirstDraw();
            _boardView.OnFirstDraw();
            _isPostAppearing = true;

            if (_standardEngine == null)
            {
                _standardEngine = _engineProvider.GetEngine(EngineCreationReason.Standard);
                _standardEngine.SetTranslator(_uciTranslator);
                _heumasEngine = _engineProvider.GetEngine(EngineCreationReason.Heumas);
                EngineAnalysisActivator = new EngineAnalysisActivator(_standardEngine, new EngineAnalysisButtonLogic(_preferences, _standardEngine, PAGE_NAME), ClearEngineOutput);
                InitMoveMaker();
            }

            // The saved moves are taken once, so coming back later keeps the user's own game.
            if (_moveSequence.LoadMovesWithoutPosition(SAVED_MOVES_KEY))
                _preferences.WriteString(SAVED_MOVES_KEY, string.Empty);

            Refresh();
            return Task.CompletedTask;
        }

        public void OnAppearing()
        {
            _isAppeared = true;
        }

        public void OnDisappearing()
        {
            _isAppeared = false;
            EngineAnalysisActivator?.StopAnalysis();
        }

        private void OnSleep()
        {
            if (_isAppeared)
                EngineAnalysisActivator?.StopAnalysis();
        }

        private void OnResume()
        {
            if (_isAppeared)
                EngineAnalysisActivator?.AnalysePosition(Rules.GetCurrentPosition());
        }

        /// <summary>
        /// Called when the page is covered; the engines are taken again when it appears.
        /// </summary>
        public void Free()
        {
            EngineAnalysisActivator = null;
            _boardInput = null;
            _standardEngine?.Free();
            _heumasEngine?.Free();
            _standardEngine = null;
            _heumasEngine = null;
        }

        private void ClearEngineOutput(int numLines)
        {
            _userInterfaceRunner.RunOnUIThread(() => _clearEngineOutput(numLines));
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
        /// The first redraw runs on the calling thread; later ones run on the UI thread once the
        /// page has appeared.
        /// </summary>
        private void SafeRedraw()
        {
            if (_isFirstDraw)
            {
                Refresh();
                return;
            }

            if (_isPostAppearing)
            {
                _userInterfaceRunner.RunOnUIThread(Refresh);
            }
        }

        /// <summary>
        /// Redraws the pieces, the move list with the current move selected and the book list,
        /// restarts the analysis and tells the floating button what a tap does now.
        /// </summary>
        private void Refresh()
        {
            _boardInput?.RemoveSquareSelection();
            _boardView.Update(new BoardPieces(Rules.GetChessBoard()));

            // Row i is move i; the selection is the ply, so the start position selects no row.
            var moves = _moveSequence.MoveStrings.Select(s => new FastGameState(null, s, -1)).ToList();
            _lvMoves.SetItemsSourceAndSelection(moves, _moveSequence.Selection - 1);

            var bookInfo = _bookInfoProvider.GetBookInfo(Rules);
            _lvBook.SetItemsSource(bookInfo);
            BookVisibility = bookInfo.Count > 0;

            if (EngineAnalysisActivator != null)
            {
                EngineAnalysisActivator.AnalysePosition(Rules.GetCurrentPosition());
                _floatingButton.SendData(this);
            }

            if (_isFirstDraw)
            {
                _isFirstDraw = false;
                _initCompleted.SetResult(true);
            }
        }

        private Task<int> PromotionPieceAsync()
        {
            // Promotion always gives a queen, as on the play-against-engine page.
            return Task.FromResult(Constants.PromotionToQueen);
        }

        /// <summary>
        /// The app is disabled while a click is processed so no second click interleaves.
        /// </summary>
        public async void SquareClick(int index)
        {
            if (_boardInput == null)
                return;

            _appEnabling.SetEnabled(false);
            await _boardInput.SquareClick(index);
            _appEnabling.SetEnabled(true);
        }

        /// <summary>
        /// Row i of the move list is the position after move i.
        /// </summary>
        private void MoveClick(int index)
        {
            _moveSequence.SetSelection(index + 1);
            _moveSequence.UpdateBoardState(Rules);
            SafeRedraw();
        }

        /// <summary>
        /// A book row's MoveID indexes the moves of the shown position.
        /// </summary>
        private async void BookClick(int index)
        {
            var info = _lvBook.GetItem(index) as DetailedBookInfo;
            if (info == null)
                return;

            await _lvBook.AnimateClick(index);
            Rules.MakeMove(info.MoveID, Constants.EnumerateAlgebraicMoves, out string smove, out int imove);
            _moveSequence.PlayMove(imove, smove, new BoardState(Rules));
            SafeRedraw();
        }

        public Task GoToPrevMoveAsync(ICommanderDictionary _)
        {
            return Task.Run(() =>
            {
                _moveSequence.Scroll(false);
                _moveSequence.UpdateBoardState(Rules);
                SafeRedraw();
            });
        }

        public Task GoToNextMoveAsync(ICommanderDictionary _)
        {
            return Task.Run(() =>
            {
                _moveSequence.Scroll(true);
                _moveSequence.UpdateBoardState(Rules);
                SafeRedraw();
            });
        }

        public Task CreateNewGameAsync(ICommanderDictionary _)
        {
            return Task.Run(() =>
            {
                InitMoveSequence();
                SafeRedraw();
            });
        }

        /// <summary>
        /// The floating button's tap while the engine lines show: the next engine power.
        /// </summary>
        public Task CycleEnginePowerAsync(ICommanderDictionary _)
        {
            var activator = EngineAnalysisActivator;
            if (activator != null && activator.Logic.Cycle())
            {
                activator.UpdateEnginePower();
                _userInterfaceRunner.RunOnUIThread(() => _floatingButton.SendData(this));
            }

            return Task.CompletedTask;
        }
    }
}
