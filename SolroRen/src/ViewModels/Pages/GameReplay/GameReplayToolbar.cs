/*
 * Builds the replay page's toolbar with five buttons: previous move, next move, a popup menu, back
 * to game start, and return to the page the replay came from. The menu can share the board as an
 * image or start an engine game from the current replay position as White or Black. When no engine
 * is available, both play entries lead to the engine install page instead. The play entries store
 * a setup under one temporary-dictionary key, holding the position, colour and Replay as the
 * return page.
 */
using SolroRen.Board;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Glyphs;
using SolroRen.Localization.Texts;
using SolroRen.Misc;
using SolroRen.Navigation;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders.OneTask;
using SolroRen.UserInterface.Menu.Implementations;
using SolroRen.UserInterface.Popups.Implementations;
using SolroRen.UserInterface.Toolbar;
using SolroRen.ViewModels.Pages.PlayWithEngine;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;

namespace SolroRen.ViewModels.Pages.GameReplay
{
    class GameReplayToolbar : IToolbar
    {
        private readonly GameReplayViewModel _viewModel;
        private readonly ITempDictionary _tempDictionary;
        /// <summary>
        /// This field is public so the view model can hand the same commander to its back-button
        /// action, which makes both exits lead to the same return page.
        /// </summary>
        public ICommander GoBackCommander;

        public IEnumerable<IToolbarButtonDescription> Buttons { get; }

        public GameReplayToolbar(GameReplayViewModel viewModel,
            IBoardSharing boardSharing,
            IThemeFactory<Color> themeFactory,
            ITempDictionary tempDictionary,
            bool engineAvailable)
        {
            _viewModel = viewModel;
            _tempDictionary = tempDictionary;
            ICommander playWhiteCommander;
            ICommander playBlackCommander;
            // This choice is made once at construction, so the play entries keep their target
            // until a new toolbar is built.
            if (engineAvailable)
            {
                playWhiteCommander = new SimpleCommanderForPageSwitch(TargetPage.PlayAgainstEngine, GoToPlayWhite);
                playBlackCommander = new SimpleCommanderForPageSwitch(TargetPage.PlayAgainstEngine, GoToPlayBlack);
            }
            else
            {
                var goToEngineInstall = new SimpleCommanderForPageSwitch(TargetPage.EngineInstall);
                // One commander instance serves both entries, because they lead to the same page
                // and carry no setup.
                playBlackCommander = goToEngineInstall;
                playWhiteCommander = goToEngineInstall;
            }
            var menuItems = new List<IMenuItem>()
            {
                new MenuItem(CommonTexts.ShareBoardAsImage, null, GlyphFigure.Search, themeFactory.ThemeProvider.WallTheme.ShareAction, MenuItemCategory.Board, new SimpleCommanderForOneTask(TaskTiming.IsPresentAction, boardSharing.ShareBoardImage)),
                new MenuItem(CommonTexts.PlayWithWhiteAgainstEngine, null, GlyphFigure.Search, themeFactory.ThemeProvider.WallTheme.Action, MenuItemCategory.Board, playWhiteCommander),
                new MenuItem(CommonTexts.PlayWithBlackAgainstEngine, null, GlyphFigure.Search, themeFactory.ThemeProvider.WallTheme.Action, MenuItemCategory.Board, playBlackCommander)
            };
            // This reads ReturnPage, so the view model must set it before constructing the
            // toolbar; GameReplayViewModel does so.
            GoBackCommander = new SimpleCommanderForPageSwitch(_viewModel.ReturnPage);
            // The move buttons pass the view-model methods straight through. Those methods ignore
            // the commander dictionary and do nothing at either end of the game.
            Buttons = new List<IToolbarButtonDescription>()
            {
                new ToolbarButtonDescription(new SimpleCommander(_viewModel.GoToPrevMoveAsync),glyph: GlyphFigure.Previous),
                new ToolbarButtonDescription(new SimpleCommander(postInitWork: _viewModel.GoToNextMoveAsync),glyph: GlyphFigure.Next),
                new ToolbarButtonDescription(new SimpleCommanderForPopupObject(new SimplePopupObject(new DefaultMenu(CommonTexts.Menu,menuItems))),glyph: GlyphFigure.Hamburger),
                new ToolbarButtonDescription(new SimpleCommander(postInitWork: _viewModel.GoToGameStart), glyph: GlyphFigure.NewGame),
                new ToolbarButtonDescription(GoBackCommander,glyph: GlyphFigure.ScreenBack)
            };
        }

        private Task GoToPlayWhite()
        {
            // The value true selects White. The position is read when the command invokes this
            // method, so it matches the move shown at that moment.
            _tempDictionary.SetTempData("PlayWithEnginePosition", new PlayWithEngineSetup(_viewModel.Rules.GetCurrentPosition(), true, TargetPage.Replay));
            return Task.CompletedTask;
        }

        private Task GoToPlayBlack()
        {
            // This mirrors GoToPlayWhite with false for Black. Both write the same key, so
            // whichever runs last decides the stored setup.
            _tempDictionary.SetTempData("PlayWithEnginePosition", new PlayWithEngineSetup(_viewModel.Rules.GetCurrentPosition(), false, TargetPage.Replay));
            return Task.CompletedTask;
        }
    }
}
