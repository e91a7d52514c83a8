/*
 * Toolbar for the play-with-engine page. It has five buttons in order: previous move, next move, a
 * popup menu whose one entry shares the board image, new game, and back. The move and new-game
 * buttons call straight into the view model. The back commander is exposed so the view model can
 * attach the same action to the hardware back button. Going back first frees the engines through
 * the view model and then switches page.
 */
using SolroRen.Board;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Glyphs;
using SolroRen.Localization.Texts;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders.OneTask;
using SolroRen.UserInterface.Menu.Implementations;
using SolroRen.UserInterface.Popups.Implementations;
using SolroRen.UserInterface.Toolbar;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;

namespace SolroRen.ViewModels.Pages.PlayWithEngine
{
    internal class PlayWithEngineToolbar : IToolbar
    {
        /// <summary>
        /// The view model is kept only so that FreeEngines can reach it when the back commander
        /// runs.
        /// </summary>
        private readonly PlayWithEngineViewModel _viewModel;

        public ICommander GoBackCommander { get; }

        public IEnumerable<IToolbarButtonDescription> Buttons { get; }

        public PlayWithEngineToolbar(
        PlayWithEngineViewModel viewModel,
        IBoardSharing boardSharing,
        IThemeFactory<Color> themeFactory,
        PlayWithEngineSetup setup
        )
        {
            _viewModel = viewModel;

            // The share entry runs boardSharing.ShareBoardImage as a one-off task with the
            // IsPresentAction timing, coloured with the wall theme's share colour.
            var menu = new List<IMenuItem>
            {
                new MenuItem(CommonTexts.ShareBoardAsImage, null, GlyphFigure.Search, themeFactory.ThemeProvider.WallTheme.ShareAction, MenuItemCategory.Board,
                    new SimpleCommanderForOneTask(TaskTiming.IsPresentAction, boardSharing.ShareBoardImage))
            };

            // Going back switches to the page named in the setup and first frees both engines
            // through FreeEngines.
            GoBackCommander = new SimpleCommanderForPageSwitch(setup.PageToReturn, FreeEngines);

            // Array order is the on-screen order. The captions are empty and the colours
            // transparent, so only the glyphs identify the buttons.
            Buttons = new List<IToolbarButtonDescription>
            {
                new ToolbarButtonDescription(new SimpleCommander(viewModel.GoToPrevMoveAsync, null), string.Empty, null, GlyphFigure.Previous, Color.Transparent),
                new ToolbarButtonDescription(new SimpleCommander(null, viewModel.GoToNextMoveAsync), string.Empty, null, GlyphFigure.Next, Color.Transparent),
                new ToolbarButtonDescription(new SimpleCommanderForPopupObject(new SimplePopupObject(new DefaultMenu(CommonTexts.Menu, menu))), string.Empty, null, GlyphFigure.Hamburger, Color.Transparent),
                new ToolbarButtonDescription(new SimpleCommander(null, viewModel.CreateNewGameAsync), string.Empty, null, GlyphFigure.NewGame, Color.Transparent),
                new ToolbarButtonDescription(GoBackCommander, string.Empty, null, GlyphFigure.ScreenBack, Color.Transparent)
            };
        }

        /// <summary>
        /// Adapts the synchronous Free to the Func&lt;Task&gt; that the page switch commander
        /// expects, by returning an already completed task.
        /// </summary>
        private Task FreeEngines()
        {
            _viewModel.Free();
            return Task.CompletedTask;
        }
    }
}
