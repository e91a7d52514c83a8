/*
 * Drives the replay page. It reads the game states, starting index, header, return page and board
 * orientation from the temporary dictionary. Every navigation path (toolbar buttons, RequestIndex
 * and the first appearance) goes through DisplaySelection, which sets the rules to the chosen
 * state, enumerates moves and refreshes both the move list and the board. The move list gets its
 * items in AppearingDrawAsync, before OnAppeared selects the first index.
 */
using SolroRen.Board;
using SolroRen.Chess.Database.FastGames;
using SolroRen.Chess.Engines;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Graphics;
using SolroRen.Graphics.Board.Implementations;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Misc;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Board;
using SolroRen.UserInterface.ListView;
using SolroRen.UserInterface.Toolbar;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;

namespace SolroRen.ViewModels.Pages.GameReplay
{
    public class GameReplayViewModel : IFullPage, IToolbarSupport, IShadingSupport, IBoardProvider, IBackButtonActionSupport
    {
        /// <summary>
        /// This is read once with a default of true and applied only in MakeFirstDraw.
        /// </summary>
        private readonly bool _boardOrientation;
        private readonly IUserInterfaceRunner _userInterfaceRunner;
        private readonly ISelectableListView _lvMoves;
        private readonly IBoardView _boardView;

        public IRules Rules { get; }
        public IBackButtonAction BackButtonAction { get; }
        public IToolbar Toolbar { get; }
        public IShadingBox ShadingBox { get; }

        public List<FastGameState> GameStates { get; }
        public int MoveIndex { get; private set; }
        public string GameString { get; }
        public TargetPage ReturnPage { get; }

        /// <summary>
        /// It is completed by MakeFirstDraw, and TaskCompletionSource.SetResult throws if the task
        /// is already complete, so that method may run only once per instance.
        /// </summary>
        private readonly TaskCompletionSource<bool> _initTask;

        public GameReplayViewModel(
            IShadingBox shadingBox,
            IUserInterfaceRunner userInterfaceRunner,
            IBoardSharing boardSharing,
            IThemeFactory<Color> themeFactory,
            ITempDictionary tempDictionary,
            IAppEnabling appEnabling,
            IEngineProvider engineProvider,
            ISelectableListView lvMoves,
            IBoardView boardView,
            TaskCompletionSource<bool> initTask)
        {
            _userInterfaceRunner = userInterfaceRunner;
            _boardView = boardView;
            _lvMoves = lvMoves;
            _initTask = initTask;
            // A List<FastGameState> must be stored under this key; otherwise "as" yields null and
            // DisplaySelection fails when it indexes into GameStates.
            GameStates = tempDictionary.GetTempData("ReplayGameStates", null, false) as List<FastGameState>;
            // The unboxing cast needs an int to be stored; with nothing stored, the default 0
            // starts the replay at the first state.
            MoveIndex = (int)tempDictionary.GetTempData("ReplayGameInitialIndex", 0, false);
            GameString = tempDictionary.GetTempData("ReplayGameHeader", null, false) as string;
            // When no return page is stored, both the toolbar's back button and the back-button
            // action go to BookInfo.
            ReturnPage = (TargetPage)tempDictionary.GetTempData("ReplayGameReturnPage", TargetPage.BookInfo, false);
            _boardOrientation = (bool)tempDictionary.GetTempData("ReplayGameLookingOnWhite", true, false);
            Rules = new Rules();
            ShadingBox = shadingBox;
            // The toolbar is built after ReturnPage is set, because its constructor reads it. Any
            // installed engine enables the direct play entries.
            var toolbar = new GameReplayToolbar(this, boardSharing, themeFactory, tempDictionary, (engineProvider.AvailableEngines.Count > 0));
            // The back-button action reuses the toolbar's GoBackCommander, so both go to the same
            // return page.
            BackButtonAction = new BackButtonAction(toolbar.GoBackCommander, shadingBox, appEnabling);
            Toolbar = toolbar;
        }

        /// <summary>
        /// There is no bounds check here, so callers must pass an index from 0 to GameStates.Count
        /// - 1.
        /// </summary>
        public void RequestIndex(int index)
        {
            MoveIndex = index;
            DisplaySelection();
        }

        private void Refresh()
        {
            // The list selection is updated before the board, and the board is redrawn from the
            // rules' current board after SetPosition.
            _lvMoves.SelectIndex(MoveIndex);
            _boardView.Update(new BoardPieces(Rules.GetChessBoard()));
        }

        /// <summary>
        /// Sets orientation, then completes the init task so code waiting on first draw can
        /// continue. The move list is filled on appearing, once its initialization has finished.
        /// </summary>
        public void MakeFirstDraw()
        {
            _boardView.Update(BoardOrientation.FromBoolean(_boardOrientation));
            _initTask.SetResult(true);
        }

        private void DisplaySelection()
        {
            // The rules object is reused across moves; each call replaces its whole position with
            // the stored state.
            Rules.SetPosition(GameStates[MoveIndex].BoardState.Position);
            Rules.EnumerateMoves(0);
            Refresh();
        }

        public Task AppearingDrawAsync()
        {
            // Filling the list here, rather than in MakeFirstDraw, means the items exist before
            // OnAppeared calls SelectIndex.
            _lvMoves.SetItemsSource(GameStates);
            _lvMoves.OnFirstDraw();
            _boardView.OnFirstDraw();
            return Task.CompletedTask;
        }

        public void OnAppeared()
        {
            DisplaySelection();
        }

        public Task GoToPrevMoveAsync(ICommanderDictionary _)
        {
            // At index 0 the button does nothing and nothing is redrawn.
            if (MoveIndex > 0)
            {
                MoveIndex--;
                DisplaySelection();
            }
            return Task.CompletedTask;
        }

        public Task GoToNextMoveAsync(ICommanderDictionary _)
        {
            // With 5 states the valid indices are 0 to 4, so at index 4 the check 4 < 4 fails and
            // the button does nothing.
            if (MoveIndex < GameStates.Count - 1)
            {
                MoveIndex++;
                DisplaySelection();
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Board square clicks have no effect on the replay page.
        /// </summary>
        public void SquareClick(int _)
        {
        }

        public Task GoToGameStart(ICommanderDictionary _)
        {
            // The selection is redrawn even when already at index 0, so pressing this always
            // refreshes both views.
            MoveIndex = 0;
            DisplaySelection();
            return Task.CompletedTask;
        }
    }
};
