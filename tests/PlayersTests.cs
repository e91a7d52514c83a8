using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using AndroidDevice;
using DataMaker;
using SkiaSharp;
using SolroRen.Chess.Database;
using SolroRen.Chess.Database.Implementations;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Chess.Moves.Implementations;
using SolroRen.Files;
using SolroRen.Files.Implementations;
using SolroRen.Localization.Texts;
using SolroRen.Misc;
using SolroRen.Misc.Implementations;
using SolroRen.Services;
using SolroRen.UserInterface.Popups.PlayerSearch;
using SolroRen.Util;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The player bases through the device, downloaded by the command line from the server stand-in
    /// on DataMaker's folder: the tile, the search popup, the player-games page and the replay.
    /// </summary>
    [Collection("REMOTE_HOSTS_BASE")]
    public class PlayersTests : IClassFixture<DataFixture>, IDisposable
    {
        const string Next = "\"\\uf078\"", Menu = "\"\\uf0c9\"", OpenGame = "\"\\uf067\"";
        readonly DataFixture _data;
        readonly string _root = Directory.CreateTempSubdirectory("players").FullName;
        readonly string _configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        readonly Server.HostsServer _server;
        readonly Phone _phone;

        public PlayersTests(DataFixture data)
        {
            _data = data;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new Server.HostsServer(Path.Combine(data.Folder, "server"), port);
            Environment.SetEnvironmentVariable("REMOTE_HOSTS_BASE", $"http://127.0.0.1:{port}");
            _phone = new Phone(Path.Combine(_root, "phone"));
        }

        public void Dispose()
        {
            _phone.Dispose();
            _server.Stop();
            Environment.SetEnvironmentVariable("REMOTE_HOSTS_BASE", null);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _configHome);
            Directory.Delete(_root, true);
        }

        [Fact]
        public void FromTheDownloadedTileToAPlayersGames()
        {
            _server.Start();
            _phone.Start();
            string main = Command("dtwic");
            Assert.True(File.Exists(Path.Combine(_root, "phone", "Documents", "LocalFiles", "twic.ali")));

            // A misspelt name finds the nearest one; the page lists the player's games as White.
            string page = Search(main, "TWIC", "lorimar jn", "Lorimer Jon - ");
            var games = Maker.TwicGames().Where(g => g.White == "lorimer jon").OrderByDescending(g => g.Year).ToList();
            Assert.Equal(games.Select(Row), Rows(page));
            // The board shows where the selected game leaves the book, the move played as an arrow.
            WaitFor(s => Arrow(s, games[0], games[0].BookPlies));
            Tap(page, Next);
            WaitFor(s => Arrow(s, games[1], games[1].BookPlies));
            // Sorting by likeness puts the selected game first; by date, the newest.
            Tap(page, Menu);
            Tap(WaitFor(s => s.Contains(CommonTexts.SortGamesByGame)), CommonTexts.SortGamesByGame);
            WaitFor(s => Rows(s).FirstOrDefault() == Row(games[1]));
            Tap(page, Menu);
            Tap(WaitFor(s => s.Contains(CommonTexts.SortGamesByDate)), CommonTexts.SortGamesByDate);
            WaitFor(s => Rows(s).FirstOrDefault() == Row(games[0]));

            Tap(page, Menu);
            Tap(WaitFor(s => s.Contains(CommonTexts.ShowBlackGames)), CommonTexts.ShowBlackGames);
            page = WaitFor(s => s.Contains(" - Lorimer Jon "));
            Assert.Equal(Maker.TwicGames().Where(g => g.Black == "lorimer jon").Select(Row).OrderBy(r => r), Rows(page).OrderBy(r => r));

            // Back frees the base; the popup opens again and searches the base it loads anew.
            Back();
            main = WaitFor(s => s.Contains(CommonTexts.TileCmd));
            page = Search(main, "TWIC", "nyberg eva", "Nyberg Eva - ");
            Assert.Equal(Maker.TwicGames().Where(g => g.White == "nyberg eva").OrderByDescending(g => g.Year).Select(Row), Rows(page));
            Back();

            main = Command("rtwic");
            Assert.DoesNotContain("\"TWIC\"", main);
            Assert.False(File.Exists(Path.Combine(_root, "phone", "Documents", "LocalFiles", "twic.ali")));
            Assert.Empty(_phone.Errors);
        }

        [Fact]
        public void APlayersGameOpensInTheReplayPageAndOnTheBoard()
        {
            // The server is not up yet: the command fails quietly and leaves nothing.
            _phone.Start();
            Assert.DoesNotContain("\"TWIC\"", Command("dtwic"));
            Assert.Empty(Directory.GetFiles(Path.Combine(_root, "phone", "Documents", "LocalFiles")));

            _server.Start();
            Command("dtwic");
            // Every book position below the threshold leaves the book: the diagram is the first move.
            string page = Search(Command("lb 100000"), "TWIC", "okafor ben", "Okafor Ben - ");
            var game = Maker.TwicGames().Single(g => Row(g) == Rows(page)[0]);
            WaitFor(s => Arrow(s, game, 0));
            var rules = new Rules();
            rules.NewGame(1);
            var translator = new AlgebraicLanguageTranslator(CommonTexts.RNBQK);
            var moves = game.Moves.Select(m => { var text = translator.TranslateMove(rules.GetMoveString(m)); rules.MakeMove(m, 1); return text; }).ToList();

            Tap(page, OpenGame);
            // Ratings are kept in steps of ten.
            string header = $"{Surname(game.White)} {game.WhiteElo / 10 * 10} - {Surname(game.Black)} {game.BlackElo / 10 * 10}";
            var replay = Labels(WaitFor(s => s.Contains($"\"{header}\"")));
            Assert.Equal(moves.Append(GameHeader.GetResultString(game.Result)),
                replay.SkipWhile(l => l != header).Skip(1).Where(l => l.Trim() != "" && !l.StartsWith("\\u")));

            Back();
            Tap(WaitFor(s => s.Contains("Okafor Ben - ")), Menu);
            Tap(WaitFor(s => s.Contains(CommonTexts.AnalysePlayerGame)), CommonTexts.AnalysePlayerGame);
            Assert.Equal(moves.Take(6), Labels(WaitFor(s => s.Contains("canvas BoardView") && s.Contains($"\"{moves[5]}\""))).Take(6));
            Assert.Empty(_phone.Errors);
        }

        [Fact]
        public async Task ASecondOpeningOfThePopupSearchesTheBaseItLoads()
        {
            var temp = new DefaultTempDictionary();
            IOC.Init();
            IOC.RegisterInstance<IGameDatabases>(new SimpleGameDatabasesProvider());
            IOC.RegisterInstance<ITempDictionary>(temp);
            var file = new SlowFile(Path.Combine(_data.Server, "twic.ali"));
            var popup = new PlayerSearchPopupObject(file);
            file.Gate.SetResult(true);
            popup.BeginLoadingDatabase();
            await popup.SearchPlayerGamesAsync("lorimer jon");

            file.Gate = new TaskCompletionSource<bool>();
            popup.BeginLoadingDatabase();
            var search = popup.SearchPlayerGamesAsync("nyberg eva");
            await Task.Delay(200);
            Assert.False(search.IsCompleted);
            file.Gate.SetResult(true);
            await search;
            var results = (IGameSearchResults)temp.GetTempData("PlayerSearchResults", null, false);
            Assert.Equal(Maker.TwicGames().Count(g => g.White == "nyberg eva"), results.WhiteGames.Length);
            await popup.FreeDatabaseAsync();

            // A base gone from the folder fails the search, which then does not wait forever.
            var copy = Path.Combine(_root, "twic.ali");
            File.Copy(Path.Combine(_data.Server, "twic.ali"), copy);
            var gone = new PlayerSearchPopupObject(new UncheckedLocalFileProvider(copy));
            File.Delete(copy);
            gone.BeginLoadingDatabase();
            await Assert.ThrowsAsync<FileNotFoundException>(() => gone.SearchPlayerGamesAsync("nyberg eva").WaitAsync(TimeSpan.FromSeconds(10)));
        }

        static string Title(string name) => CultureInfo.InvariantCulture.TextInfo.ToTitleCase(name);

        static string Surname(string name) => Title(name).Split(' ')[0];

        static string Row(Game g) => $"{Title(g.White)} - {Title(g.Black)}   {GameHeader.GetResultString(g.Result)}   {g.Year}";

        static System.Collections.Generic.List<string> Labels(string screen) =>
            screen.Split('\n').Where(l => l.Contains(". label \"")).Select(l => l.Substring(l.IndexOf('"') + 1, l.LastIndexOf('"') - l.IndexOf('"') - 1)).ToList();

        static System.Collections.Generic.List<string> Rows(string screen) => Labels(screen).Where(l => l.Contains(" - ")).ToList();

        /// <summary>The back key, once the page has settled (it takes no key while it draws).</summary>
        void Back()
        {
            _phone.Execute("wait 1000");
            _phone.Execute("back");
        }

        /// <summary>Runs a command in the command line, which goes on to the board, and comes back to the main screen.</summary>
        string Command(string command)
        {
            Tap(WaitFor(s => s.Contains(CommonTexts.TileCmd)), CommonTexts.TileCmd);
            string popup = WaitFor(s => s.Contains(CommonTexts.CommandLinePlaceholder));
            _phone.Execute($"type {Number(popup, CommonTexts.CommandLinePlaceholder)} {command}");
            Tap(popup, CommonTexts.Execute);
            WaitFor(s => s.Contains("canvas BoardView") && !s.Contains(CommonTexts.TileCmd));
            Back();
            return WaitFor(s => s.Contains(CommonTexts.TileCmd) && !s.Contains(CommonTexts.CommandLinePlaceholder));
        }

        /// <summary>Taps the base's tile, searches the name and waits for the player's games.</summary>
        string Search(string main, string tile, string name, string shown)
        {
            Tap(main, $"\"{tile}\"");
            string popup = WaitFor(s => s.Contains("search ["));
            _phone.Execute($"type {Number(popup, "search [")} {name}");
            return WaitFor(s => s.Contains(shown));
        }

        /// <summary>Whether the screen's board shows the game's move at the ply as an arrow.</summary>
        static bool Arrow(string screen, Game game, int ply)
        {
            var rules = new Rules();
            rules.NewGame(0);
            foreach (var move in game.Moves.Take(ply))
                rules.MakeMove(move, 0);
            int arrow = rules.GetMoveArrow(game.Moves[ply]);
            // White's games are seen from Black's side.
            double Column(int square) => 7 - square % 8;
            double Rank(int square) => square / 8;
            int from = arrow & 0xff, to = arrow >> 8;
            var board = screen.Split('\n').FirstOrDefault(l => l.Contains("canvas BoardView"));
            if (board == null)
                return false;
            var bounds = Regex.Match(board, @"\[(\d+),(\d+) (\d+)x").Groups;
            double x = int.Parse(bounds[1].Value), y = int.Parse(bounds[2].Value), square = int.Parse(bounds[3].Value) / 8.0;
            using var image = SKBitmap.Decode(screen.Split('\n').Single(l => l.StartsWith("screen: ")).Substring(8));
            var pixel = image.GetPixel((int)(3 * (x + square * ((Column(from) + Column(to)) / 2 + 0.5))), (int)(3 * (y + square * ((Rank(from) + Rank(to)) / 2 + 0.5))));
            return pixel.Red - pixel.Blue > 100;
        }

        /// <summary>The screen once it shows what the test waits for (the last one seen otherwise).</summary>
        string WaitFor(Func<string, bool> shown)
        {
            string screen = "";
            for (int i = 0; i < 150 && !shown(screen); i++)
            {
                Thread.Sleep(100);
                screen = _phone.Execute("screen");
            }
            Assert.True(shown(screen), screen);
            return screen;
        }

        static string Number(string screen, string what) =>
            screen.Split('\n').First(l => l.Contains(what)).Split('.')[0].Trim();

        /// <summary>Taps the element, once the app takes taps again (it takes none while the board draws).</summary>
        void Tap(string screen, string what)
        {
            string tap = "tap " + Number(screen, l => l.Contains("tappable") && l.Contains(what)), result;
            for (int i = 0; (result = _phone.Execute(tap)) == "not enabled\n" && i < 50; i++)
                Thread.Sleep(100);
            Assert.Equal("", result);
        }

        static string Number(string screen, Func<string, bool> line) =>
            screen.Split('\n').First(line).Split('.')[0].Trim();

        /// <summary>A player base that opens only when the test lets it.</summary>
        class SlowFile : ILocalFileProvider
        {
            readonly ILocalFileProvider _file;
            public TaskCompletionSource<bool> Gate = new TaskCompletionSource<bool>();
            public SlowFile(string path) => _file = new UncheckedLocalFileProvider(path);
            public string DisplayName => _file.DisplayName;
            public LocalFileType Type => _file.Type;
            public byte[] GetBytes() => _file.GetBytes();
            public async Task OpenFileAsync(Func<FastReader, Task> loadData)
            {
                await Gate.Task;
                await _file.OpenFileAsync(loadData);
            }
        }
    }
}
