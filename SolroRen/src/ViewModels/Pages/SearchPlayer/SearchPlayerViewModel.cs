/*
 * Drives the page listing one player's games from a search. MakeBackgroundDraw takes the results
 * from the temp dictionary, and OnAppeared calls SetColor, which picks the white or black list,
 * turns the board, sorts and restores the selection. Sorting scores every header in both lists
 * against an optional similarity mask and sorts both, but only the current side's list is shown.
 * Selecting a game stores its index and draws its diagram while the app is disabled. The selected
 * game can be opened for replay through temp dictionary keys, or turned into a saved move
 * sequence.
 */
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Graphics;
using SolroRen.UserInterface.Board;
using SolroRen.Navigation;
using SolroRen.Graphics.Board.Implementations;
using System;
using System.Collections;
using SolroRen.Chess.Database.FastGames;
using SolroRen.Misc;
using SolroRen.UserInterface.ListView;
using SolroRen.UserInterface.Toolbar;
using SolroRen.Board;
using SolroRen.Graphics.Colors.Themes.Factories;
using System.Drawing;
using SolroRen.Services;
using System.Threading.Tasks;
using SolroRen.Chess.Database;
using SolroRen.UserInterface.Commands;
using SolroRen.Chess.Moves.Implementations;
using SolroRen.Chess.Moves;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.RulesCommons;
using SolroRen.Diagrams.PaintingGroups.LeavingBook;
using SolroRen.Comparers;
using SolroRen.Chess.Book;
#pragma warning disable CS1998
#pragma warning disable CS4014
#pragma warning disable CS0169
namespace SolroRen.ViewModels.Pages.SearchPlayer;

public class SearchPlayerViewModel :
    IFullPage,
    IToolbarSupport,
    IShadingSupport,
    IBoardProvider,
    IBackButtonActionSupport
{
    public IRules Rules { get; }
    public IShadingBox ShadingBox { get; }
    public IToolbar Toolbar { get; }

    private readonly ITempDictionary _tempDictionary;
    private readonly IGameDatabases _gameDatabases;
    private readonly IAppEnabling _appEnabling;
    private readonly IBoardView _boardView;
    private readonly IBitTree _book;
    private readonly ISelectableListView _gameListView;
    private readonly IPreferences _preferences;

    /// <summary>
    /// Stays null until MakeBackgroundDraw runs, and sorting, side changes and selection all
    /// dereference it, so MakeBackgroundDraw must come first.
    /// </summary>
    private IGameSearchResults _gameSearchResults;
    /// <summary>
    /// Chooses which of the two result lists is shown and given the selection.
    /// </summary>
    private bool _whiteGames;
    /// <summary>
    /// Set by SetColor to the shown list. SortByGame, SelectedGameToMoveSequence and
    /// OpenSelectedGameAsync index it with the list view's selection.
    /// </summary>
    private IFastGameWithResolution[] _fastGameHeaders;

    public bool BookVisibility { get; private set; }
    public string EngineLine { get; set; }

    public IBackButtonAction BackButtonAction { get; }

    public SearchPlayerViewModel(
        IShadingBox shadingBox,
        IAppEnabling appEnabling,
        ITempDictionary tempDictionary,
        IBoardSharing boardSharing,
        IThemeFactory<Color> themeFactory,
        IGameDatabases gameDatabases,
        ISelectableListView gamesListView,
        IBitTree book,
        IBoardView boardView,
        IPreferences preferences)
    {
        _preferences = preferences;
        _boardView = boardView;
        _book = book;
        _gameListView = gamesListView;
        _tempDictionary = tempDictionary;
        _gameDatabases = gameDatabases;
        _appEnabling = appEnabling;
        ShadingBox = shadingBox;
        Rules = new Rules();

        var toolbar = new SearchPlayerToolbar(
            this,
            boardSharing,
            _tempDictionary,
            themeFactory,
            gameDatabases,
            gamesListView);

        BackButtonAction = new BackButtonAction(toolbar.GoBackCommander, shadingBox, appEnabling);
        Toolbar = toolbar;

    }

    /// <summary>
    /// Builds the mask from the selected game's header and moves the selection to 0 after sorting;
    /// without a valid selection nothing changes.
    /// </summary>
    public void SortByGame()
    {
        var index = _gameListView.Selection;
        if(index < 0 || index >= _gameListView.GetItemsCount())
        {
            return;
        }

        var selectedGameHeader = _fastGameHeaders[index];
        SortByMask(_gameDatabases.GetSimilarityMask(selectedGameHeader), 0);

    }

    /// <summary>
    /// Clears the stored mask by passing null and selects the first row.
    /// </summary>
    public void SortByDate()
    {
        SortByMask(null, 0);
    }

    /// <summary>
    /// Stores the mask so SetColor can reapply it after a side switch. Both lists are scored and
    /// sorted on every call, so the other side already has the same order when switched to. Only
    /// the list matching _whiteGames becomes the list view source and receives desiredSelection.
    /// </summary>
    public void SortByMask(BitArray mask, int desiredSelection)
    {
        _tempDictionary.SetTempData("PlayerSearchGameMask", mask);
        var comparer = new FastGameHeaderComparer();
        for (var i = 0; i < 2; i++)
        {    
            var headers = i == 0 ? _gameSearchResults.WhiteGames : _gameSearchResults.BlackGames;
            foreach(var header in headers)
            {
                header.ComputeSimilarityValue(mask);
            }
            Array.Sort(headers, comparer);
            // Reads as (i == 0) == _whiteGames: pass 0 is the white list and pass 1 the black
            // list.
            if (i == 0 == _whiteGames)
            {
                _gameListView.SetItemsSource(headers);
                SelectGameIndex(desiredSelection);
            }

        }   
    }

    /// <summary>
    /// Defaults are white and index 0, and an absent mask becomes null through the as cast. The
    /// board turn is started without waiting for it to finish.
    /// </summary>
    public void SetColor()
    {
        _whiteGames = (bool)_tempDictionary.GetTempData("PlayerSearchResultsWhiteLooking",true);
        var mask = _tempDictionary.GetTempData("PlayerSearchGameMask") as BitArray;
        var desiredSelection = (int)_tempDictionary.GetTempData("ReplayGameSelectedGameIndex", 0);
        _boardView.PresentAsync(
            BoardOrientation
            .FromBoolean(!_whiteGames));
        _fastGameHeaders = _whiteGames ?
            _gameSearchResults.WhiteGames :
            _gameSearchResults.BlackGames;
        SortByMask(mask, desiredSelection);
    }

    /// <summary>
    /// Loads the selected game, replays its moves into a new MoveSequence on a background task and
    /// saves it under a fixed key. With 5 states, i runs 1 to 3, pairing the move of states 0 to 2
    /// with the move text and board of states 1 to 3.
    /// </summary>
    public Task SelectedGameToMoveSequence()
    {
        return Task.Run(async () =>
        {
        var index = _gameListView.Selection;
        if (index < 0 || index >= _gameListView.GetItemsCount())
        {
            return;
        }

        var selectedGameHeader = _fastGameHeaders[index];
        var game = await _gameDatabases.OpenPlayerGameAsync(selectedGameHeader, _book);
        var rules = new Rules();
        rules.NewGame(Constants.EnumerateAlgebraicMoves);

        var moveSequence = new MoveSequence(rules, new NoTranslatingTranslator(),_preferences,
        !_whiteGames);

        for (int i = 1; i < game.States.Count - 1; i++)
        {
            moveSequence.PlayMove(game.States[i - 1].Move, game.States[i].MoveString, game.States[i].BoardState);
        }

        moveSequence.SetSelection(0);

        moveSequence.SaveMovesWithoutPosition("mabovm");
        });
    }

    /// <summary>
    /// Without a valid selection it names this page as SwitchPageFallback, the same text as
    /// CommanderKeys.KEY_SWITCH_PAGE_FALLBACK. Otherwise it loads the game and writes the replay
    /// keys, including this page as the return page.
    /// </summary>
    public async Task OpenSelectedGameAsync(ICommanderDictionary commanderDictionary)
    {
        var index = _gameListView.Selection;
        if (index < 0 || index >= _gameListView.GetItemsCount())
        {
            commanderDictionary.SetValue("SwitchPageFallback", TargetPage.SearchPlayer);
            return;
        }

        var selectedGameHeader = _fastGameHeaders[index];
        var game = await _gameDatabases.OpenPlayerGameAsync(selectedGameHeader, _book);
        _tempDictionary.SetTempData("ReplayGameStates", game.States);
        _tempDictionary.SetTempData("ReplayGameHeader", game.LongDescriptionRow);
        _tempDictionary.SetTempData("ReplayGameInitialIndex", 0);
        // Negated here just as the board orientation is in SetColor and in the move sequence.
        _tempDictionary.SetTempData("ReplayGameLookingOnWhite", !_whiteGames);
        _tempDictionary.SetTempData("ReplayGameReturnPage", TargetPage.SearchPlayer);
    }
    /// <summary>
    /// Only the first-draw hooks run, and the returned task is already complete.
    /// </summary>
    public Task AppearingDrawAsync()
    {
        _boardView.OnFirstDraw();
        _gameListView.OnFirstDraw();

        return Task.CompletedTask;
    }

    public void OnAppeared()
    {
        SetColor();
    }

    public void MakeBackgroundDraw()
    {
        // Missing or differently typed data gives null here.
        _gameSearchResults = _tempDictionary.GetTempData("PlayerSearchResults") as IGameSearchResults;
    }

    /// <summary>
    /// The toolbar calls this before disposing the player database.
    /// </summary>
    public void Free()
    {
        _gameListView.Free();
        _boardView.Free();
    }

    /// <summary>
    /// Declared async void, so callers cannot await it. The index is stored before the redraw, and
    /// the app stays disabled while the board presents the new state.
    /// </summary>
    public async void SelectGameIndex(int index)
    {
        _tempDictionary.SetTempData("ReplayGameSelectedGameIndex", index);
        object stateToPresent;
        var games = _whiteGames ? _gameSearchResults.WhiteGames : _gameSearchResults.BlackGames;
        // With 20 games, index 20 clears the list selection and shows the empty board.
        if (index == -1 || index >= games.Length)
        {
            stateToPresent = LeavingBookPaintingGroup.EmptyBoard;
            _gameListView.SelectIndex(-1);
        }
        else
        {
            stateToPresent = _gameDatabases.GetDiagramForGame(games[index], _book, _preferences);
            _gameListView.SelectIndex(index);
        }
        _appEnabling.SetEnabled(false);
        await _boardView.PresentAsync(stateToPresent);
        _appEnabling.SetEnabled(true);

    }

    /// <summary>
    /// Square clicks do nothing on this page.
    /// </summary>
    public void SquareClick(int index)
    {

    }
}
