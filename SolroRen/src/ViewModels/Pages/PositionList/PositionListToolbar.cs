/*
 * Builds the position list page toolbar with five buttons: previous, next, a popup menu, new game
 * and back. The step buttons call the view model directly. The menu offers board sharing and one
 * entry for each colour against the engine. With an engine present, the play commanders first
 * store a PlayWithEngineSetup under "PlayWithEnginePosition" in temp data, taken from the view
 * model's current position, and then switch to the engine page. The new-game button picks the
 * colour from the side to move. Back switches to the main page with nothing prepared.
 */
using SolroRen.Board;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Glyphs;
using SolroRen.Localization.Texts;
using SolroRen.Misc;
using SolroRen.Navigation;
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
using SolroRen.UserInterface.Commands;

namespace SolroRen.ViewModels.Pages.PositionList;

/// <summary>
/// Toolbar for the position list page. Play-against-engine actions go to the engine install page
/// when no engine is available.
/// </summary>
internal class PositionListToolbar : IToolbar
{
    /// <summary>
    /// Public, and also used as the last toolbar button, so whoever holds it triggers the same
    /// switch to the main page.
    /// </summary>
    public ICommander GoBackCommander;

    private readonly ITempDictionary _tempDictionary;
    private readonly PositionListViewModel _viewModel;

    public IEnumerable<IToolbarButtonDescription> Buttons { get; }

    public PositionListToolbar(PositionListViewModel viewModel, 
        IBoardSharing boardSharing, 
        IThemeFactory<Color> themeFactory,
        ITempDictionary tempDictionary,
        bool engineAvailable)
    {
        _tempDictionary = tempDictionary;
        _viewModel = viewModel;
        // Both branches assign both commanders, so neither is null when the menu items and the
        // new-game button are built below.
        ICommander goToPlayWhite;
        ICommander goToPlayBlack;
        if (engineAvailable)
        {
            // GoToPlayWhite runs as the prepare task, so the setup is already in temp data when
            // the engine page is switched to.
            goToPlayWhite = new SimpleCommanderForPageSwitch(
                  TargetPage.PlayAgainstEngine,
                  GoToPlayWhite);
            goToPlayBlack = new SimpleCommanderForPageSwitch(
                  TargetPage.PlayAgainstEngine,
                  GoToPlayBlack);
        }
        else
        {
            // One commander is shared by both colours. Its null task means nothing is prepared
            // before the page switch.
            var engineCommander = new SimpleCommanderForPageSwitch(
                  TargetPage.EngineInstall,
                  (Func<Task>)null);
            // Sharing one instance is fine because it carries no colour-specific task.
            goToPlayBlack = engineCommander;
            goToPlayWhite = engineCommander;
        }
        var menuItems = new List<IMenuItem>
        {
                new MenuItem(
                  CommonTexts.ShareBoardAsImage,
                  null,
                  GlyphFigure.Search,
                  themeFactory.ThemeProvider.WallTheme.ShareAction,
                  MenuItemCategory.Board,
                  new SimpleCommanderForOneTask(
                      TaskTiming.IsPresentAction,
                      boardSharing.ShareBoardImage)),
                new MenuItem(
                    CommonTexts.PlayWithWhiteAgainstEngine,
                    null,
                    GlyphFigure.Search,
                    themeFactory.ThemeProvider.WallTheme.Action,
                    MenuItemCategory.Board,
                    goToPlayWhite),
                new MenuItem(
                    CommonTexts.PlayWithBlackAgainstEngine,
                    null,
                    GlyphFigure.Search,
                    themeFactory.ThemeProvider.WallTheme.Action,
                    MenuItemCategory.Board,
                    goToPlayBlack),
         };

        // Assigned after the menu is built but before Buttons, because the back button below
        // reuses this same instance.
        GoBackCommander = new SimpleCommanderForPageSwitch(
            TargetPage.Main,
            (Func<Task>)null);

        // The new-game button depends on engineAvailable. With an engine it uses Start. Without
        // one it reuses goToPlayWhite, which is then the shared engine-install commander, so the
        // side to move is never read.
        Buttons = new List<IToolbarButtonDescription>()
        {   
             new ToolbarButtonDescription(
                 new SimpleCommanderForOneTask(
                     TaskTiming.IsPresentAction,
                     viewModel.Prev),
                     string.Empty,
                 null,
                 GlyphFigure.Previous,
                 Color.Transparent),
             new ToolbarButtonDescription(
                 new SimpleCommanderForOneTask(
                     TaskTiming.IsPresentAction,
                     viewModel.Next),
                     string.Empty,
                 null,
                 GlyphFigure.Next,
                 Color.Transparent),
            new ToolbarButtonDescription(
                new SimpleCommanderForPopupObject(
                                       new SimplePopupObject(
                                           new DefaultMenu(CommonTexts.Menu, menuItems))), string.Empty,
                                                               null,
                GlyphFigure.Hamburger,
                Color.Transparent),
            new ToolbarButtonDescription(
                engineAvailable ? new SimpleCommanderForPageSwitch(
                   TargetPage.PlayAgainstEngine,
                   Start) : goToPlayWhite, 
                string.Empty, null,
                GlyphFigure.NewGame,
                Color.Transparent),
            new ToolbarButtonDescription(GoBackCommander, 
                string.Empty, null,
                GlyphFigure.ScreenBack,
                Color.Transparent)

        };
    }

    /// <summary>
    /// The side to move in the current position becomes the user's colour.
    /// </summary>
    private Task Start()
    {
        // The user takes the side to move. For example, after the single move e4 it is black to
        // move, so GoToPlayBlack runs and the user plays black.
        if (_viewModel.Rules.WhiteToMove)
        {
            return GoToPlayWhite();
        }
        return GoToPlayBlack();

    }
    /// <summary>
    /// The setup records PositionList as the return page, so leaving the engine game comes back
    /// here.
    /// </summary>
    private Task GoToPlayWhite()
    {
        // Both colour methods write the same key, so the last call overwrites any earlier setup.
        // The true flag is the only difference from GoToPlayBlack.
        _tempDictionary.SetTempData("PlayWithEnginePosition", new PlayWithEngineSetup(
            _viewModel.Rules.GetCurrentPosition(),
            true,
            TargetPage.PositionList));
        // The work is synchronous; a completed task is returned only to match the Func<Task> the
        // page-switch commander takes.
        return Task.CompletedTask;
    }

    private Task GoToPlayBlack()
    {
        // Same as GoToPlayWhite but with false for the colour flag. The position is read at click
        // time, not when the toolbar is built.
        _tempDictionary.SetTempData("PlayWithEnginePosition", new PlayWithEngineSetup(
            _viewModel.Rules.GetCurrentPosition(),
           false,
            TargetPage.PositionList));
        return Task.CompletedTask;
    }

    
}
