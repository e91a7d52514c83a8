/*
 * Builds the analysis board's five toolbar buttons once. The previous, next and new-game buttons
 * are wired to the view model's methods, and the back button to a switch to the main page. The
 * menu button's popup carries this toolbar itself, and every read of Menu calls GetMenu for a new
 * menu. The play items store a setup in the temp dictionary before switching to the engine page.
 */
using SolroRen.Board;
using SolroRen.Chess.Engines;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Glyphs;
using SolroRen.Localization.Texts;
using SolroRen.Misc;
using SolroRen.Navigation;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders.OneTask;
using SolroRen.UserInterface.Menu;
using SolroRen.UserInterface.Menu.Implementations;
using SolroRen.UserInterface.Popups.Implementations;
using SolroRen.UserInterface.Toolbar;
using SolroRen.ViewModels.Pages.PlayWithEngine;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;

namespace SolroRen.ViewModels.Pages.MainBoard
{
    /// <summary>
    /// Toolbar for the analysis board: previous move, next move, a menu, new game and back. The
    /// menu is built each time it opens, so an engine installed after the board was built is
    /// offered.
    /// </summary>
    internal class MainBoardToolbar : IToolbar, IDynamicMenu
    {
        private readonly MainBoardViewModel _viewModel;
        private readonly IBoardSharing _boardSharing;
        private readonly IThemeFactory<Color> _themeFactory;
        private readonly ITempDictionary _tempDictionary;
        private readonly IEngineProvider _engineProvider;

        /// <summary>
        /// Exposed so the view model's back-button action runs the same page switch as the
        /// toolbar's back button.
        /// </summary>
        public ICommander GoBackCommander { get; }

        public IEnumerable<IToolbarButtonDescription> Buttons { get; }

        public IMenu Menu => GetMenu();

        public MainBoardToolbar(
        MainBoardViewModel viewModel,
        IBoardSharing boardSharing,
        IThemeFactory<Color> themeFactory,
        ITempDictionary tempDictionary,
        IEngineProvider engineProvider)
        {
            _viewModel = viewModel;
            _boardSharing = boardSharing;
            _themeFactory = themeFactory;
            _tempDictionary = tempDictionary;
            _engineProvider = engineProvider;

            GoBackCommander = new SimpleCommanderForPageSwitch(TargetPage.Main);

            Buttons = new List<IToolbarButtonDescription>
            {
                new ToolbarButtonDescription(new SimpleCommander(viewModel.GoToPrevMoveAsync, null), string.Empty, null, GlyphFigure.Previous, Color.Transparent),
                new ToolbarButtonDescription(new SimpleCommander(null, viewModel.GoToNextMoveAsync), string.Empty, null, GlyphFigure.Next, Color.Transparent),
                new ToolbarButtonDescription(new SimpleCommanderForPopupObject(new SimplePopupObject(this)), string.Empty, null, GlyphFigure.Hamburger, Color.Transparent),
                new ToolbarButtonDescription(new SimpleCommander(null, viewModel.CreateNewGameAsync), string.Empty, null, GlyphFigure.NewGame, Color.Transparent),
                new ToolbarButtonDescription(GoBackCommander, string.Empty, null, GlyphFigure.ScreenBack, Color.Transparent)
            };
        }

        private IMenu GetMenu()
        {
            ICommander playWhiteCommander;
            ICommander playBlackCommander;
            // Engine availability is checked on each build. With no engine, both play items lead
            // to the engine install page instead.
            if (_engineProvider.AvailableEngines.Count > 0)
            {
                playWhiteCommander = new SimpleCommanderForPageSwitch(TargetPage.PlayAgainstEngine, GoToPlayWhite);
                playBlackCommander = new SimpleCommanderForPageSwitch(TargetPage.PlayAgainstEngine, GoToPlayBlack);
            }
            else
            {
                // A single commander serves both items because this switch needs no setup stored
                // first.
                var goToEngineInstall = new SimpleCommanderForPageSwitch(TargetPage.EngineInstall);
                playWhiteCommander = goToEngineInstall;
                playBlackCommander = goToEngineInstall;
            }

            // The colors are read from the current theme on each build.
            var menuItems = new List<IMenuItem>
            {
                new MenuItem(CommonTexts.ShareBoardAsImage, null, GlyphFigure.Search, _themeFactory.ThemeProvider.WallTheme.ShareAction, MenuItemCategory.Board,
                    new SimpleCommanderForOneTask(TaskTiming.IsPresentAction, _boardSharing.ShareBoardImage)),
                new MenuItem(CommonTexts.PlayWithWhiteAgainstEngine, null, GlyphFigure.Search, _themeFactory.ThemeProvider.WallTheme.Action, MenuItemCategory.Board, playWhiteCommander),
                new MenuItem(CommonTexts.PlayWithBlackAgainstEngine, null, GlyphFigure.Search, _themeFactory.ThemeProvider.WallTheme.Action, MenuItemCategory.Board, playBlackCommander)
            };

            return new DefaultMenu(CommonTexts.Menu, menuItems);
        }

        /// <summary>
        /// The engine game starts from the board's position and returns to the board.
        /// </summary>
        private Task GoToPlayWhite()
        {
            // The page switch awaits this before building the engine page, so the setup is stored
            // first. It holds the board's current position, true for White, and the board as the
            // page to return to.
            _tempDictionary.SetTempData("PlayWithEnginePosition", new PlayWithEngineSetup(_viewModel.Rules.GetCurrentPosition(), true, TargetPage.Board));
            return Task.CompletedTask;
        }

        private Task GoToPlayBlack()
        {
            // Same as for White, except that false makes the player take Black.
            _tempDictionary.SetTempData("PlayWithEnginePosition", new PlayWithEngineSetup(_viewModel.Rules.GetCurrentPosition(), false, TargetPage.Board));
            return Task.CompletedTask;
        }
    }
}
