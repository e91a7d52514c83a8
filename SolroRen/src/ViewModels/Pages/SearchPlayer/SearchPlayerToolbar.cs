/*
 * Builds the toolbar for the player search page: two buttons step the selected game down and up,
 * one opens a popup menu, one switches to the replay page with the selected game, and one goes
 * back to the main page. The menu shares the board image, switches between the player's white and
 * black games, sorts by similarity to the selected game or by date, and switches to the board page
 * after turning the selected game into a move sequence. Side and selection changes are written to
 * the shared temp dictionary before the view model's SetColor reads them back. The back path and
 * the board-analysis path both free the view model's views and dispose the player database on a
 * background task.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using SolroRen.Board;
using SolroRen.Chess.Database;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Glyphs;
using SolroRen.Localization.Texts;
using SolroRen.Misc;
using SolroRen.Navigation;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders.OneTask;
using SolroRen.UserInterface.ListView;
using SolroRen.UserInterface.Menu.Implementations;
using SolroRen.UserInterface.Popups.Implementations;
using SolroRen.UserInterface.Toolbar;

namespace SolroRen.ViewModels.Pages.SearchPlayer;

internal class SearchPlayerToolbar : IToolbar
{
    /// <summary>
    /// Public so the view model can give this same commander to its back-button action, making the
    /// system back and the toolbar back button run the same disposal.
    /// </summary>
    public ICommander GoBackCommander;

    private readonly SearchPlayerViewModel _viewModel;
    private readonly ITempDictionary _tempDictionary;
    private readonly ISelectableListView _gameListView;
    private readonly IGameDatabases _gameDatabases;

    public IEnumerable<IToolbarButtonDescription> Buttons { get; }

    public SearchPlayerToolbar(
        SearchPlayerViewModel viewModel,
        IBoardSharing boardSharing,
        ITempDictionary tempDictionary,
        IThemeFactory<Color> themeFactory,
        IGameDatabases gameDatabases,
        ISelectableListView gameListView)
    {
        _gameListView = gameListView;
        _gameDatabases = gameDatabases;
        _viewModel = viewModel;
        _tempDictionary = tempDictionary;

        // Entries run as one-off tasks, except the last, which is a page switch to the board page
        // with PrepareMoveSequenceAsync as its task.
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
                    CommonTexts.ShowWhiteGames,
                    null,
                    GlyphFigure.Search,
                    themeFactory.ThemeProvider.WallTheme.Action,
                    MenuItemCategory.Board,
                    new SimpleCommanderForOneTask(TaskTiming.IsPresentAction,
                    SetWhite)),
                new MenuItem(
                    CommonTexts.ShowBlackGames,
                    null,
                    GlyphFigure.Search,
                    themeFactory.ThemeProvider.WallTheme.Action,
                    MenuItemCategory.Board,
                    new SimpleCommanderForOneTask(TaskTiming.IsPresentAction,
                    SetBlack)),
            
                new MenuItem(
                    CommonTexts.SortGamesByGame,
                    null,
                    GlyphFigure.Search,
                    themeFactory.ThemeProvider.WallTheme.Action,
                    MenuItemCategory.Board,
                    new SimpleCommanderForOneTask(TaskTiming.IsPresentAction,
                    viewModel.SortByGame)),
                new MenuItem(
                    CommonTexts.SortGamesByDate,
                    null,
                    GlyphFigure.Search,
                    themeFactory.ThemeProvider.WallTheme.Action,
                    MenuItemCategory.Board,
                    new SimpleCommanderForOneTask(TaskTiming.IsPresentAction,
                    viewModel.SortByDate)),
                new MenuItem(
                    CommonTexts.AnalysePlayerGame,
                    null,
                    GlyphFigure.Search,
                    themeFactory.ThemeProvider.WallTheme.Action,
                    MenuItemCategory.Board,
                    new SimpleCommanderForPageSwitch(
                       TargetPage.Board,
                    PrepareMoveSequenceAsync))
                };

        // Set before Buttons is built, because the last button reuses this field and would
        // otherwise receive null.
        GoBackCommander = new SimpleCommanderForPageSwitch(
            TargetPage.Main,
            GoBackDisposal);

        // Button order is next game, previous game, menu, open in replay, back; MoveDown goes with
        // the +1 step and MoveUp with the -1 step.
        Buttons = new List<IToolbarButtonDescription>()
                {
                    new ToolbarButtonDescription(
                        new SimpleCommanderForOneTask(
                    TaskTiming.FinishBeforeClean,
                    TrySelectNextGame),
                    string.Empty,
                    null,
                        GlyphFigure.MoveDown,
                        Color.Transparent),
                    new ToolbarButtonDescription(
                        new SimpleCommanderForOneTask(
                    TaskTiming.FinishBeforeClean,
                    TrySelectPrevGame),
                    string.Empty, null,
                        GlyphFigure.MoveUp,
                        Color.Transparent),
                    new ToolbarButtonDescription(
                        new SimpleCommanderForPopupObject(
                                               new SimplePopupObject(
                                                   new DefaultMenu(CommonTexts.Menu, menuItems))), string.Empty,
                                                                       null,
                        GlyphFigure.Hamburger,
                        Color.Transparent),

                    new ToolbarButtonDescription(
                        new SimpleCommanderForPageSwitch(
                           TargetPage.Replay,
                           viewModel.OpenSelectedGameAsync),
                        string.Empty, null,
                        GlyphFigure.NewGame,
                        Color.Transparent),

                    new ToolbarButtonDescription(GoBackCommander, string.Empty, null,
                        GlyphFigure.ScreenBack,
                        Color.Transparent)
                };
    }

    /// <summary>
    /// Resets the remembered selection to the first game and clears the board database name, so the
    /// next visit starts at game 0. Freeing the views and disposing the player database run on a
    /// thread-pool task, which is returned to the page switch commander.
    /// </summary>
    private Task GoBackDisposal() 
    {
        _tempDictionary.SetTempData("ReplayGameSelectedGameIndex", 0);
        _tempDictionary.SetTempData("ReplayGameMoveToBoardDbName", null);

        return Task.Run(() =>
        {
            _viewModel.Free();
            _gameDatabases.DisposePlayerBase();
        }); 
  
    }

    /// <summary>
    /// Step +1 moves toward the end of the list, so selection 3 becomes 4.
    /// </summary>
    private void TrySelectNextGame()
    {
        TryScrollToGame(1);
    }

    private void TrySelectPrevGame()
    {
        TryScrollToGame(-1);
    }

    /// <summary>
    /// step is +1 or -1. When the step would leave the list, nothing happens; for example,
    /// selection 0 with -1 gives -1 and is ignored.
    /// </summary>
    private void TryScrollToGame(int step)
    {
        // At the upper end, with 10 items, selection 9 plus 1 gives 10, which is not below the
        // count and is ignored.
        var desired = _gameListView.Selection + step;
        if (desired < 0 || desired >= _gameListView.GetItemsCount())
        {
            return;
        }
        // SelectGameIndex updates the list selection, the stored index and the board diagram
        // together.
        _viewModel.SelectGameIndex(desired);

    }

    private void SetWhite()
    {
        SetColor(true);
    }

    private void SetBlack()
    {
        SetColor(false);
    }

    /// <summary>
    /// Writes the chosen side and resets the remembered index to 0 before calling the view model,
    /// because its SetColor reads both values back from the temp dictionary. Calling it first would
    /// redraw the old side.
    /// </summary>
    private void SetColor(bool white)
    {
        _tempDictionary.SetTempData("PlayerSearchResultsWhiteLooking", white);
        _tempDictionary.SetTempData("ReplayGameSelectedGameIndex", 0);


        _viewModel.SetColor();

    }
    /// <summary>
    /// Everything runs in one background task: the conversion is awaited inside it, so freeing the
    /// views and disposing the database happen only after the move sequence is saved.
    /// </summary>
    private Task PrepareMoveSequenceAsync()
    {
        return Task.Run(async () =>
        {
            await _viewModel.SelectedGameToMoveSequence();
            _viewModel.Free();
            _gameDatabases.DisposePlayerBase();
        });
    }

 
}
