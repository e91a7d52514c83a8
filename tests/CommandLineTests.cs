/*
 * Runs the command line's commands directly, without a phone, against a temp home folder with
 * in-memory preferences, secure storage and a presenter that only records pages. The constructor
 * clears the environment variables it uses, points HOME at the temp folder and registers these
 * services in a fresh container. The tests cover input parsing, editing a position list while it
 * is open the way its tile leaves it open, the list page's new-game button, and backup and restore
 * through a local hosts server. Dispose restores the variables and deletes the temp home.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using DataMaker;
using SolroRen.Board;
using SolroRen.Chess.Engines;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Chess.Moves;
using SolroRen.Chess.Moves.Implementations;
using SolroRen.Chess.PositionList;
using SolroRen.CommandLine;
using SolroRen.CommandLine.Implementations.Default;
using SolroRen.Files;
using SolroRen.Files.Download;
using SolroRen.Files.Download.Implementations;
using SolroRen.Graphics.Colors.Palettes;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Misc;
using SolroRen.Misc.Implementations;
using SolroRen.Navigation;
using SolroRen.Security.Cryptography;
using SolroRen.Services;
using SolroRen.UserInterface.Board;
using SolroRen.UserInterface.Commands.Implementations;
using SolroRen.UserInterface.Commands;
using SolroRen.ViewModels.Pages.PlayWithEngine;
using SolroRen.ViewModels.Pages.PositionList;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The command line's commands on a fresh documents folder, the position lists opened as their
    /// tiles open them, and backup/restore against the server stand-in.
    /// </summary>
    [Collection("REMOTE_HOSTS_BASE")]
    public class CommandLineTests : IDisposable
    {
        /// <summary>
        /// Every one of these process-wide variables is saved, cleared in the constructor and
        /// restored in Dispose. Only HOME is given a value, the temp home, and the backup test also
        /// sets REMOTE_HOSTS_BASE.
        /// </summary>
        static readonly string[] Environment_ = { "HOME", "XDG_CONFIG_HOME", "XDG_DOCUMENTS_DIR", "REMOTE_HOSTS_BASE" };
        /// <summary>
        /// Field initializers run before the constructor body, so these are the values from before
        /// the constructor clears them.
        /// </summary>
        readonly Dictionary<string, string> _saved = Environment_.ToDictionary(n => n, Environment.GetEnvironmentVariable);
        readonly string _home = Directory.CreateTempSubdirectory("cmdline").FullName;
        readonly ITempDictionary _temp = new DefaultTempDictionary();
        readonly Preferences _preferences = new Preferences();
        readonly ICommandLine _commandLine = new DefaultCommandLine();
        readonly Presenter _presenter = new Presenter();
        /// <summary>
        /// Assigned in the constructor after HOME and the Documents folder exist.
        /// </summary>
        readonly ILocalFileListProvider _localFiles;

        public CommandLineTests()
        {
            foreach (var name in Environment_)
                Environment.SetEnvironmentVariable(name, null);
            Environment.SetEnvironmentVariable("HOME", _home);
            Directory.CreateDirectory(Path.Combine(_home, "Documents"));
            var localFiles = new UncheckedFileListProvider();
            // The folder for local files is made only after HOME points at the temp home and
            // Documents exists under it.
            localFiles.CreateFolderIfNecessary();
            _localFiles = localFiles;
            // The container is reset, so every test starts from these registrations only.
            IOC.Init();
            IOC.RegisterInstance(_localFiles);
            IOC.RegisterInstance(_temp);
            IOC.RegisterInstance<IPreferences>(_preferences);
            IOC.RegisterInstance<ISecureStorage>(new SecureStorage());
            IOC.RegisterInstance<IPagePresenter>(_presenter);
        }

        public void Dispose()
        {
            foreach (var pair in _saved)
                Environment.SetEnvironmentVariable(pair.Key, pair.Value);
            Directory.Delete(_home, true);
        }

        /// <summary>
        /// Messages from the command line are thrown away; the tests judge commands by their
        /// effects.
        /// </summary>
        Task Run(string command) => _commandLine.ExecuteAsync(command, message => { });

        [Fact]
        public async Task EmptyOrUnknownEntriesDoNothingAndLbTakesOnlyItsRange()
        {
            await Run(null);
            await Run("");
            await Run("hello");
            // None of the three inputs creates a local file.
            Assert.Empty(_localFiles.GetLocalFiles());

            // Leading and trailing spaces around the command are accepted, since this call sets
            // the value to 500.
            await Run(" lb 500 ");
            Assert.Equal(500, _preferences.ReadInt("sgdplb", 100));
            foreach (var ignored in new[] { "lb 100001", "lb -1", "lb x" })
                await Run(ignored);
            Assert.Equal(500, _preferences.ReadInt("sgdplb", 100));
        }

        [Fact]
        public async Task PositionListCommandsEditTheListOpenOnItsPage()
        {
            await Run("cpl Endings");
            var file = Assert.Single(_localFiles.GetLocalFiles());
            Assert.Equal(("Endings", LocalFileType.PositionList), (file.DisplayName, file.Type));

            // The board's moves: its position is added after each of them.
            var rules = new Rules();
            rules.NewGame(1);
            var board = new MoveSequence(rules, new NoTranslatingTranslator(), _preferences, true);
            // addp takes its position from the move sequence stored under this key, so the board
            // must be stored before any addp.
            _temp.SetTempData(TempDictionaryKeys.MainBoardMoveSequence, board);
            // The list is opened before the moves are made, so addp adds to it while it is the
            // open list.
            await OpenAsync(file);
            var added = new List<ChessPosition>();
            foreach (var uci in new[] { "e2e4", "e7e5", "g1f3" })
            {
                // Maker.Play gives the move for the UCI code. The position is recorded right after
                // the move, matching what addp saves.
                board.PlayMove(Maker.Play(rules, uci)[0], "", new BoardState(rules));
                added.Add(rules.GetCurrentPosition());
                await Run("addp");
            }

            // Reopening reads the list back from its file, so the page sees the three saved
            // positions.
            await OpenAsync(file);
            var page = Page(0);
            Assert.Equal("Endings", page.Name);
            // The first draw has to come before Next, because the page builds its list on its
            // first draw.
            page.MakeFirstDraw();
            page.Next();
            Assert.True(ChessPosition.SamePositions(added[1], page.Rules.GetCurrentPosition()));
            // New game plays from the shown position with the side to move, once an engine is installed.
            Assert.Equal(TargetPage.EngineInstall, await NewGameAsync(page));
            // Built again, as when coming back from a game, the page shows the same position.
            page = Page(1);
            page.MakeFirstDraw();
            Assert.True(ChessPosition.SamePositions(added[1], page.Rules.GetCurrentPosition()));
            Assert.Equal(TargetPage.PlayAgainstEngine, await NewGameAsync(page));
            var setup = (PlayWithEngineSetup)_temp.GetTempData(TempDictionaryKeys.PlayWithEngineSetup, null, false);
            Assert.True(setup.LookingOnWhite && ChessPosition.SamePositions(added[1], setup.Position));
            // remp removes the position that was shown, the second one, so the first and third
            // remain in order.
            await Run("remp");

            var list = await OpenAsync(file);
            Assert.Equal(2, list.Positions.Length);
            Assert.True(ChessPosition.SamePositions(added[0], list.Positions[0]));
            Assert.True(ChessPosition.SamePositions(added[2], list.Positions[1]));

            await Run("rpl");
            Assert.Empty(_localFiles.GetLocalFiles());
            // Files with a bad header have no name, and are listed all the same.
            foreach (var name in new[] { "bad1", "bad2" })
                File.WriteAllBytes(Path.Combine(_localFiles.GetDirectory(), name), new byte[8]);
            // Both files written straight into the folder are counted by the listing.
            Assert.Equal(2, _localFiles.GetLocalFiles().Count);
        }

        [Fact]
        public async Task BackupAndRestoreNeedTheAdminPassAndAWrongPassRestoresNothing()
        {
            // Binding to port 0 gets a free port from the system. The probe is stopped before the
            // server takes that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new Server.HostsServer(Path.Combine(_home, "server"), port);
            server.Start();
            try
            {
                Environment.SetEnvironmentVariable("REMOTE_HOSTS_BASE", $"http://127.0.0.1:{port}");
                await Run("cpl Openings");
                // The recommended path of the single local file is where the list's bytes live,
                // and these bytes are what must come back after restore.
                var path = Assert.Single(_localFiles.GetLocalFiles().Select(f => _localFiles.GetRecommendedFilePath(f)));
                var bytes = File.ReadAllBytes(path);

                // Without auth neither sends nor fetches; with a pass the host holds nothing for,
                // restore fails quietly.
                await Run("backup");
                File.Delete(path);
                await Run("restore");
                await Run("auth secret");
                await Run("restore");
                // The file is still missing, because no backup was sent without auth, so the host
                // has nothing to restore.
                Assert.False(File.Exists(path));

                File.WriteAllBytes(path, bytes);
                await Run("backup");
                File.Delete(path);
                await Run("auth wrong");
                await Run("restore");
                // With the wrong pass, restore leaves the deleted file missing.
                Assert.False(File.Exists(path));
                await Run("auth secret");
                await Run("restore");
                // With the right pass, the restored file must match the original byte for byte.
                Assert.Equal(bytes, File.ReadAllBytes(path));
            }
            finally
            {
                // The server is stopped in finally even when an assert fails.
                server.Stop();
            }
        }

        /// <summary>
        /// What the list's tile does when tapped: the list read from its file is left open.
        /// </summary>
        async Task<ChessPositionList> OpenAsync(ILocalFileProvider file)
        {
            // Builds the commander the list's tile uses from the file's recommended path, then
            // runs its PostInitWork as a tap would.
            var tile = new LocalFileCommanderProvider(new SolroRen.Files.Implementations.UncheckedLocalFileProvider(_localFiles.GetRecommendedFilePath(file)));
            await tile.Get().PostInitWork(new DefaultCommanderDictionary());
            // The list the commander opened is read back from the temp dictionary under the
            // PositionList key.
            return (ChessPositionList)_temp.GetTempData(TempDictionaryKeys.PositionList, null, false);
        }

        PositionListViewModel Page(int engines)
        {
            var theme = new DefaultThemeFactory<System.Drawing.Color>(new ColorPaletteFactory(), c => c);
            theme.SetTheme(0);
            // Proxies created by DispatchProxy send every call on the board view and board sharing
            // interfaces to HostsTests.Nothing's Invoke. The count decides how many engines the
            // page sees.
            return new PositionListViewModel(null, null, DispatchProxy.Create<IBoardView, HostsTests.Nothing>(),
                DispatchProxy.Create<IBoardSharing, HostsTests.Nothing>(), new Engines(engines), theme, _temp);
        }

        async Task<TargetPage> NewGameAsync(PositionListViewModel page)
        {
            // Exactly one toolbar button must carry the new-game glyph, or Single throws.
            var newGame = page.Toolbar.Buttons.Single(b => b.Glyph == SolroRen.Graphics.Glyphs.GlyphFigure.NewGame);
            await newGame.Commander.PostInitWork(new DefaultCommanderDictionary());
            // The presenter keeps the last page it was given, so a command that shows no page
            // returns the page from an earlier call.
            return _presenter.Page;
        }

        class Presenter : IPagePresenter
        {
            public TargetPage Page;
            /// <summary>
            /// Records the target page and returns no shading box.
            /// </summary>
            public IShadingBox InitPage(TargetPage page, ICommanderDictionary dictionary)
            {
                Page = page;
                return null;
            }
        }

        class Preferences : IPreferences
        {
            readonly Dictionary<string, string> _values = new Dictionary<string, string>();
            public void WriteString(string key, string value) => _values[key] = value;
            public string ReadString(string key, string defaultValue) => _values.TryGetValue(key, out var v) ? v : defaultValue;
            public void WriteInt(string key, int value) => _values[key] = value.ToString();
            /// <summary>
            /// Values are stored as strings, so ReadInt parses what WriteInt or WriteString stored
            /// under the key.
            /// </summary>
            public int ReadInt(string key, int defaultValue) => _values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
        }

        class SecureStorage : ISecureStorage
        {
            readonly Dictionary<string, string> _values = new Dictionary<string, string>();
            /// <summary>
            /// A key that was never set reads as null.
            /// </summary>
            public Task<string> GetAsync(string key) => Task.FromResult(_values.TryGetValue(key, out var v) ? v : null);
            public Task SetAsync(string key, string value) { _values[key] = value; return Task.CompletedTask; }
        }

        /// <summary>
        /// The installed engines; the page must not take a new engine (it would replace the board's).
        /// </summary>
        class Engines : IEngineProvider
        {
            /// <summary>
            /// The list is filled with count null entries; only its length matters to the page.
            /// </summary>
            public Engines(int count) => AvailableEngines.AddRange(Enumerable.Repeat<IInstalledEngine>(null, count));
            public List<IInstalledEngine> AvailableEngines { get; } = new List<IInstalledEngine>();
            public string DesiredEngineName => null;
            public void Refresh() { }
            /// <summary>
            /// Throws so that any attempt by the page to create an engine fails the test.
            /// </summary>
            public IEngine GetEngine(EngineCreationReason creationReason) => throw new InvalidOperationException();
            public void SetNewDesiredEngine(int index) { }
        }
    }
}
