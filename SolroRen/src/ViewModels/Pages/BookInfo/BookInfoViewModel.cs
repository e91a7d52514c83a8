/*
 * Backs the book info page. The constructor stores its views and services, joins the board and
 * info views in one SynchronizedDiagramPresenter, and hands them, itself and
 * OnCalculationsCompleted to a BookInfoInitializer that it then runs. When the initializer reports
 * that its calculations are done, the supplied TaskCompletionSource is completed so waiting code
 * can continue. AppearingDraw triggers the first draw of the plan list and board. OpenGame
 * rebuilds a stored game from the master base as a list of replay states and leaves them, with the
 * game header and view settings, in the temp dictionary under the ReplayGame keys.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using SolroRen.Board;
using SolroRen.Chess.Book;
using SolroRen.Chess.Database;
using SolroRen.Chess.Database.FastGames;
using SolroRen.Chess.Engines;
using SolroRen.Chess.Moves;
using SolroRen.Chess.Moves.Implementations;
using SolroRen.Chess.Strategy;
using SolroRen.Diagrams.Implementations;
using SolroRen.Diagrams.PaintingGroups.OriginalGroup.Implementations;
using SolroRen.Graphics;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Localization.Texts;
using SolroRen.Misc;
using SolroRen.Navigation;
using SolroRen.Presenters;
using SolroRen.Services;
using SolroRen.UserInterface;
using SolroRen.UserInterface.Board;
using SolroRen.UserInterface.Common;
using SolroRen.UserInterface.ListView;
using SolroRen.UserInterface.Toolbar;


namespace SolroRen.ViewModels.Pages.BookInfo
{

    public class BookInfoViewModel : IFullPage, IToolbarSupport, IShadingSupport, IBackButtonActionSupport
    {
        /// <summary>
        /// Completed only through OnCalculationsCompleted; TaskCompletionSource.SetResult throws if
        /// the source is already completed, so the callback may fire once.
        /// </summary>
        private readonly TaskCompletionSource<bool> _initCompleted;
        private readonly IListView _lvPlans;
        private readonly IBoardView _boardView;
        private readonly SynchronizedDiagramPresenter _diagramPresenter;
        private readonly IMasterBase _masterBase;
        private readonly IBitTree _book;
        
        private readonly BookInfoInitializer _bookInfoInitializer;
        private readonly ITempDictionary _tempDictionary;

        public IShadingBox ShadingBox { get; }
        public IBackButtonAction BackButtonAction { get; set; }
        
        public IToolbar Toolbar { get; set; }

        /// <summary>
        /// Forwards to the initializer, so it reflects whatever the initializer currently holds.
        /// </summary>
        public BookInfoPositionInitializers PositionInitializers => _bookInfoInitializer.PositionInitializers;


        public BookInfoViewModel(
            IShadingBox shadingBox,
            IStrategyProvider strategyProvider,
            ITempDictionary tempDictionary,
            TaskCompletionSource<bool> initCompleted, 
            
            IListView lvPlans, 
            IBoardView boardView,
            IBoardSharing boardSharing,
            
            IExtendedBookInfo ebi,
            IBitTree book,
            IObjectPresenter infoView,
            IMasterBase masterBase,
            IThemeFactory<Color> themeFactory,
            IEngineProvider engineProvider,
            IAppEnabling appEnabling,
            
            Action updateBindingContext)
        {
            _tempDictionary = tempDictionary;
            _book = book;
            _masterBase = masterBase;
            _lvPlans = lvPlans;
            _boardView = boardView;
            // The same presenter instance is given to the initializer below, so both work on one
            // synchronized board and info view.
            _diagramPresenter = new SynchronizedDiagramPresenter(boardView, infoView);
            _initCompleted = initCompleted;
            ShadingBox = shadingBox;

            _bookInfoInitializer = new BookInfoInitializer(
                this,
                lvPlans, 
                boardView, 
                _diagramPresenter, 
                strategyProvider,
                tempDictionary,
                OnCalculationsCompleted, 
                ebi,
                book,
                masterBase,
                infoView as ISpecialControl,
                boardSharing,
                themeFactory,
                appEnabling,
                engineProvider,
                
                updateBindingContext);
            
            // Run comes last, after every field is assigned, because the initializer receives this
            // object and the callback, and the callback uses _initCompleted.
            _bookInfoInitializer.Run();
            
        }
        
        public Task AppearingDraw()
        {
            // Drawing is started synchronously, so an already completed task is returned.
            _lvPlans.OnFirstDraw();
            _boardView.OnFirstDraw();
            return Task.CompletedTask;
        }
        
        private void OnCalculationsCompleted()
        {
            _initCompleted.SetResult(true);
        }

        public void OpenGame(OriginalGameInfo gameInfo)
        {
            // Each call decodes against a new Bittree built over the shared book.
            var fastBook = new Bittree(_book);
            
            int startingIndex;
            // startingIndex comes back through the out parameter and is stored below as the
            // replay's initial index.
            IFastGame game = _masterBase.GetFastGame(gameInfo.Header, gameInfo.FirstBit, gameInfo.Resolution, fastBook, gameInfo.Signature, 100, GameDatabase.COMPRESSION_ALGORITHM_NOPATTERNS, out startingIndex);

            var strMoves = game.GetStringMoves(0, game.MovesCount);
            // Moves are rewritten in place with the localized piece letters from
            // CommonTexts.RNBQK.
            IMoveTranslator translator = new AlgebraicLanguageTranslator(CommonTexts.RNBQK);

            for (int i = 0; i < strMoves.Count; i++)
            {
                strMoves[i] = translator.TranslateMove(strMoves[i]);
            }

            // A blank entry at index 0 lines the move texts up with board states: state 0 is the
            // position before any move, and state i follows move i - 1.
            strMoves.Insert(0, "  ");

            var gameStates = new List<FastGameState>();
            for (int i = 0; i < strMoves.Count; i++)
            {
                // For i = 0 the move argument is GetMove(-1), the start position that no move led
                // to.
                gameStates.Add(new FastGameState(game.GetBoardState(i), strMoves[i], game.GetMove(i - 1)));
            }

            // One extra state repeats the last board with the game result as its text and move -1,
            // so gameStates holds one entry more than strMoves; a 40-entry move list gives 42
            // states.
            gameStates.Add(new FastGameState(game.GetBoardState(strMoves.Count - 1), gameInfo.Result, -1));
            
            // Any code that reads these entries must use the same key strings;
            // ReplayGameReturnPage records BookInfo as the page to go back to.
            _tempDictionary.SetTempData("ReplayGameStates", gameStates);
            _tempDictionary.SetTempData("ReplayGameHeader", gameInfo.LongDescriptionRow);
            _tempDictionary.SetTempData("ReplayGameInitialIndex", startingIndex);
            _tempDictionary.SetTempData("ReplayGameReturnPage", TargetPage.BookInfo);
            // The board orientation is copied from the initializer at the moment the game is
            // opened.
            _tempDictionary.SetTempData("ReplayGameLookingOnWhite", _bookInfoInitializer.LookingOnWhite);
        }
        
        
    }
}
