/*
 * Page model for browsing a list of chess positions one at a time. The constructor reads the list,
 * its name and the starting index from the temp dictionary. MakeFirstDraw shows that index, and
 * Next and Prev move within bounds. Each shown position is drawn from the side to move, and its
 * index is written back to the temp dictionary.
 */
using SolroRen.Board;
using SolroRen.Chess.Engines;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Chess.PositionList;
using SolroRen.Graphics;
using SolroRen.Graphics.Board.Implementations;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Misc;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.UserInterface.Board;
using SolroRen.UserInterface.Toolbar;
using System.Drawing;
using System.Threading.Tasks;

namespace SolroRen.ViewModels.Pages.PositionList
{
    public class PositionListViewModel : IFullPage, IToolbarSupport, IShadingSupport, IBackButtonActionSupport
    {
        public IBackButtonAction BackButtonAction { get; }

        private readonly IBoardView _boardView;
        private readonly ITempDictionary _tempDictionary;
        private int _selection;

        public IRules Rules { get; } = new Rules();

        public IShadingBox ShadingBox { get; }

        public ChessPosition[] Positions { get; }

        public IToolbar Toolbar { get; }

        public string Name { get; }

        public PositionListViewModel(
        IShadingBox shadingBox,
        IAppEnabling appEnabling,
        IBoardView boardView,
        IBoardSharing boardSharing,
        IEngineProvider engineProvider,
        IThemeFactory<Color> themeFactory,
        ITempDictionary tempDictionary
        )
        {
            // Defaults to 0 when no selection is stored. The list itself must be present, or
            // reading Positions fails.
            _selection = (int)tempDictionary.GetTempData("PositionListSelection", 0, false);
            Positions = (tempDictionary.GetTempData("PositionList", null, false) as ChessPositionList).Positions;
            Name = tempDictionary.GetTempData("PositionListName", null, false) as string;

            _boardView = boardView;
            _tempDictionary = tempDictionary;
            ShadingBox = shadingBox;

            // The toolbar only needs to know whether an engine is installed.
            var toolbar = new PositionListToolbar(this, boardSharing, themeFactory, tempDictionary, engineProvider.AvailableEngines.Count > 0);

            // The hardware back button runs the toolbar's back commander.
            BackButtonAction = new BackButtonAction(toolbar.GoBackCommander, shadingBox, appEnabling);
            Toolbar = toolbar;
        }

        /// <summary>
        /// Tells the board view that the page is appearing. The pieces are drawn in MakeFirstDraw.
        /// </summary>
        public Task AppearingDrawAsync()
        {
            _boardView.OnFirstDraw();
            return Task.CompletedTask;
        }

        public void OnAppeared() { }

        public void MakeFirstDraw()
        {
            // The first draw shows the selection read from the temp dictionary: the first position
            // when the list is opened, the one left when coming back from a game.
            SetSelection(_selection);
        }

        private void SetSelection(int selection)
        {
            // The index is stored even when out of range, so an empty list leaves the board
            // undrawn rather than throwing; remp removes the position stored here.
            _selection = selection;
            _tempDictionary.SetTempData(TempDictionaryKeys.PositionListSelection, selection);

            // For example, with three positions only indices 0 to 2 are drawn, and -1 or 3 stop
            // here.
            if (_selection < 0 || _selection >= Positions.Length)
            {
                return;
            }

            Rules.SetPosition(Positions[_selection]);

            var display = new BoardPieces(Rules.GetChessBoard());

            // The orientation is presented before the pieces, and each call is waited on, so the
            // pieces land on a board facing the side to move.
            _boardView.PresentAsync(BoardOrientation.FromBoolean(Rules.WhiteToMove)).Wait();
            _boardView.PresentAsync(display).Wait();
        }

        /// <summary>
        /// Stops at the last position: with five positions, a selection of 4 stays at 4.
        /// </summary>
        public void Next()
        {
            if (_selection < Positions.Length - 1)
            {
                SetSelection(_selection + 1);
            }
        }

        /// <summary>
        /// Stops at the first position, so the index never goes below 0.
        /// </summary>
        public void Prev()
        {
            if (_selection > 0)
            {
                SetSelection(_selection - 1);
            }
        }
    }
}
