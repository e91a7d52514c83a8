/*
 * Exercises the analysis board's view model end to end. Start-up initialization reads its data
 * through a resources provider rooted at the fixture's folder. The view model is then built with
 * in-memory preferences, a temp dictionary and list views that record items and selection, and
 * drawn as the page would be. One test checks that moves saved beforehand become the board's game
 * and are not loaded again when the page reappears; the other taps a book move. xUnit creates the
 * class for each test, so these fields start fresh each time, while the fixture's data is shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DataMaker;
using SolroRen.Board.Calculations.Book.Implementations;
using SolroRen.Chess.Book;
using SolroRen.Chess.Database;
using SolroRen.Chess.Database.FastGames;
using SolroRen.Chess.Engines;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Chess.Moves;
using SolroRen.Chess.Moves.Implementations;
using SolroRen.Misc;
using SolroRen.Misc.Implementations;
using SolroRen.Misc.Speed.Implementations;
using SolroRen.Services;
using SolroRen.Services.Implementations;
using SolroRen.StartUp;
using SolroRen.UserInterface.Board;
using SolroRen.UserInterface.Common;
using SolroRen.UserInterface.ListView;
using SolroRen.Util;
using SolroRen.ViewModels.Pages.MainBoard;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The analysis board's view model on the book and master base that start-up loads, with the
    /// page's controls and the engines replaced by recording fakes.
    /// </summary>
    [Collection("Framework")]
    public class MainBoardTests : IClassFixture<DataFixture>
    {
        private readonly DataFixture _data;
        /// <summary>
        /// This same object is handed both to the move sequence a test saves and to the view model,
        /// so what the first writes is what the second reads.
        /// </summary>
        private readonly Preferences _preferences = new Preferences();
        /// <summary>
        /// Holds the board's move sequence under MainBoardMoveSequence between appearances, which
        /// the first test reads back.
        /// </summary>
        private readonly ITempDictionary _temp = new DefaultTempDictionary();
        private readonly ListView _lvBook = new ListView();
        private readonly ListView _lvMoves = new ListView();

        public MainBoardTests(DataFixture data)
        {
            _data = data;
        }

        /// <summary>
        /// Builds the view model the way the page does: a fresh IOC registry, start-up
        /// initialization, then MakeFirstDraw before AppearingDrawAsync. The book and move lists
        /// passed in are the fields the tests inspect, and the engine provider hands out engines
        /// that report themselves uninitialized.
        /// </summary>
        private async Task<MainBoardViewModel> AppearedBoardAsync()
        {
            IOC.Init();
            IOC.RegisterInstance<IResourcesProvider>(new Resources(Path.Combine(_data.Folder, "resources")));
            await new StartUpInit().InitAsync();

            // The sync service and the extra callback discard the analysis lines they receive.
            var viewModel = new MainBoardViewModel(null, new Enabling(), IOC.Resolve<IBitTree>(), new Runner(), new Engines(),
                IOC.Resolve<IGameDatabases>(), _preferences, new DefaultLiveCycle(), _temp,
                new SimpleSyncArrayService<DefaultEngineAnalysisInfo>(500, lines => { }), lines => { },
                new TaskCompletionSource<bool>(), _lvBook, _lvMoves, new Chameleon(), new Board(), null, null);
            viewModel.MakeFirstDraw();
            await viewModel.AppearingDrawAsync();
            return viewModel;
        }

        /// <summary>
        /// Reads the move list as the user sees it, in short algebraic notation such as e4 and Nf3.
        /// </summary>
        private string[] Moves() => _lvMoves.Items.Select(i => ((FastGameState)i).MoveString).ToArray();

        [Fact]
        public async Task MovesSavedByThePlayerSearchBecomeTheGameOnce()
        {
            var rules = new Rules();
            rules.NewGame(1);
            var saved = new MoveSequence(rules, new NoTranslatingTranslator(), _preferences, true);
            // Each UCI move is turned into the rules' move with Maker.Play and played into the
            // sequence together with the position after it.
            foreach (var uci in new[] { "e2e4", "e7e5", "g1f3" })
                saved.PlayMove(Maker.Play(rules, uci)[0], "", new BoardState(rules));
            // The first move is selected before saving, yet the board opens at the start position,
            // as the assertions below check.
            saved.SetSelection(0);
            saved.SaveMovesWithoutPosition("mabovm");

            var viewModel = await AppearedBoardAsync();

            Assert.Equal(new[] { "e4", "e5", "Nf3" }, Moves());
            // -1 means no move is selected, which matches the start position being shown.
            Assert.Equal(-1, _lvMoves.Selection);
            var shown = (_temp.GetTempData("MainBoardMoveSequence", null, false) as MoveSequence).GetCurrentPosition();
            Assert.True(ChessPosition.SamePositions(ChessPosition.NewGamePosition(), shown));

            // Stepping forward from the start selects the first move, index 0.
            await viewModel.GoToNextMoveAsync(null);
            Assert.Equal(0, _lvMoves.Selection);

            // Free followed by a new AppearingDrawAsync stands for leaving the page and returning
            // to it. The saved moves must not be appended again, so the list still has 3 moves
            // rather than 6, and the selection stays at 0 instead of resetting to -1.
            viewModel.Free();
            await viewModel.AppearingDrawAsync();
            Assert.Equal(3, Moves().Length);
            Assert.Equal(0, _lvMoves.Selection);
        }

        [Fact]
        public async Task InTheBookATappedBookMoveIsPlayed()
        {
            var viewModel = await AppearedBoardAsync();
            // At the start position the book list is visible, so d4 is a book move from the
            // initial position.
            Assert.True(viewModel.BookVisibility);
            var bookMoves = _lvBook.Items.Select(i => ((DetailedBookInfo)i).MoveString).ToList();
            Assert.Contains("d4", bookMoves);

            // The click goes through the fake list's ClickEvent, so the view model's handler runs
            // as it would for a real tap.
            _lvBook.Click(bookMoves.IndexOf("d4"));

            // The tapped book move is played, listed as the only move and selected as index 0.
            Assert.Equal(new[] { "d4" }, Moves());
            Assert.Equal(0, _lvMoves.Selection);
        }

        private class Resources : IResourcesProvider
        {
            private readonly string _folder;
            public Resources(string folder) => _folder = folder;
            /// <summary>
            /// Data files are opened by name under the fixture's resources folder; images are never
            /// provided.
            /// </summary>
            public Stream ProvideBinary(string file) => File.OpenRead(Path.Combine(_folder, file));
            public Stream ProvideImage(string file) => null;
        }

        /// <summary>
        /// Keeps values in a dictionary as text, so ReadInt parses what WriteInt stored and throws
        /// if a non-numeric string was written under that key.
        /// </summary>
        private class Preferences : IPreferences
        {
            private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
            public void WriteString(string key, string value) => _values[key] = value;
            public string ReadString(string key, string defaultValue) => _values.TryGetValue(key, out var v) ? v : defaultValue;
            public void WriteInt(string key, int value) => _values[key] = value.ToString();
            public int ReadInt(string key, int defaultValue) => _values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
        }

        private class Runner : IUserInterfaceRunner
        {
            /// <summary>
            /// Runs the action at once on the calling thread, so any work the view model sends to
            /// the UI thread has finished when the call returns.
            /// </summary>
            public void RunOnUIThread(Action a) => a();
        }

        private class Enabling : IAppEnabling
        {
            public void SetEnabled(bool enabled) { }
            public bool IsEnabled() => true;
        }

        private class Chameleon : IChameleonView
        {
            public void SendData(object data) { }
        }

        private class Board : IBoardView
        {
            public event BoardClickInfo ClickEvent;
            public void Update(params object[] itemsToPaint) { }
            public Task PresentAsync(object item) => Task.CompletedTask;
            public Task BackgroundInitializationAsync() => Task.CompletedTask;
            public void OnFirstDraw() { }
            public void Free() { }
        }

        /// <summary>
        /// Records what the view model shows: Items holds a copy of the last source given, and
        /// Selection holds the last selected index, starting at 0.
        /// </summary>
        private class ListView : ISelectableListView
        {
            public List<object> Items { get; private set; } = new List<object>();
            public int Selection { get; private set; }
            public event ListClickInfo ClickEvent;
            /// <summary>
            /// Raises ClickEvent directly, so the view model must have subscribed before a test
            /// clicks.
            /// </summary>
            public void Click(int index) => ClickEvent(index);
            public void SelectIndex(int index) => Selection = index;
            public void SetItemsSource(IEnumerable<object> items) => Items = items.ToList();
            /// <summary>
            /// Items are set first and the selection second, so the index refers to the new items.
            /// </summary>
            public void SetItemsSourceAndSelection(IEnumerable<object> items, int selection)
            {
                SetItemsSource(items);
                SelectIndex(selection);
            }
            public object GetItem(int index) => Items[index];
            public Task AnimateClick(int index) => Task.CompletedTask;
            public int GetItemsCount() => Items.Count;
            public Task BackgroundInitializationAsync() => Task.CompletedTask;
            public void OnFirstDraw() { }
            public void Free() { }
        }

        /// <summary>
        /// No engine is installed: the engines it gives are not initialized.
        /// </summary>
        private class Engines : IEngineProvider
        {
            public List<IInstalledEngine> AvailableEngines { get; } = new List<IInstalledEngine>();
            public string DesiredEngineName => null;
            public void Refresh() { }
            public IEngine GetEngine(EngineCreationReason creationReason) => new Engine();
            public void SetNewDesiredEngine(int index) { }
        }

        private class Engine : IEngine
        {
            /// <summary>
            /// Reports the engine as not initialized, and its searches return null moves.
            /// </summary>
            public bool Initialized => false;
            public void SetTranslator(IEngineTranslator translator) { }
            public void SetPlayingTranslator() { }
            public void GoInfinite() { }
            public Task<string> GoTime(int milliseconds) => Task.FromResult<string>(null);
            public Task<string> SendCandidates(List<string> heumasCandidates, int milliseconds) => Task.FromResult<string>(null);
            public void SendUciLine() { }
            public void SetEnergy(EngineEnergy energy) { }
            public void SetMultiPV(int pvCount) { }
            public void SetPosition(IRules rules) { }
            public void Stop() { }
            public void Free() { }
        }
    }
}
