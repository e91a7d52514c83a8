/*
 * Checks that the data files DataMaker writes load through the app's readers and give the answers
 * Maker says it wrote. The readers covered are the opening book, its extended info, the master and
 * TWIC game databases, nibbler data, arrow searches and strategy plans. One DataFixture writes the
 * files into a fresh temp folder and loads the book, extended info and master database once for
 * the whole class. Each test then queries that shared loaded state or opens a server-side file
 * itself. The fixture deletes the folder when the class is done.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DataMaker;
using SolroRen.Chess.BehaviorModelling;
using SolroRen.Chess.BehaviorModelling.ArrowProviders.Factories;
using SolroRen.Chess.Book;
using SolroRen.Chess.Database;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Chess.Nibblers.Database;
using SolroRen.Chess.Strategy;
using SolroRen.Chess.Strategy.Implementations;
using SolroRen.Files.Implementations;
using SolroRen.Graphics.Arrows;
using SolroRen.Graphics.Board;
using SolroRen.Graphics.Colors.Palettes;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Services;
using SolroRen.Util;
using Xunit;

namespace Tests
{
    /// <summary>
    /// What DataMaker writes, read back through the app's readers.
    /// </summary>
    public class DataFixture : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format (32 hex digits, no hyphens) gives each fixture its own folder, so
        /// runs never share or overwrite files.
        /// </summary>
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "data-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The book files are read from Folder/resources through Open, while the tests open
        /// twic.ali, Selectivity.dat and Maneuvers.cmn from this server download path.
        /// </summary>
        public string Server => Path.Combine(Folder, "server", "storage.example", "download");
        public Bittree Book { get; } = new Bittree();
        public ExtendedBookInfo Ebi { get; } = new ExtendedBookInfo();
        public GameDatabase Masters { get; } = new GameDatabase();

        /// <summary>
        /// Order matters: Maker must write before anything is opened. Book must be loaded before
        /// Ebi, because LoadExtendedInfo takes the loaded Book as an argument. The master load is
        /// async and is blocked on with Wait because a constructor cannot await.
        /// </summary>
        public DataFixture()
        {
            Maker.Write(Folder);
            // One reader serves both the book and the extended info, and InitReader points it at
            // the book stream first. The master database gets its own new FastReader.
            var reader = new FastReader();
            using (var book = Open(Maker.BookFile))
            {
                reader.InitReader(book);
                Book.LoadBook(reader);
            }
            using (var extended = Open(Maker.ExtendedFile))
            using (var leela = Open(Maker.LeelaFile))
            using (var tips = Open(Maker.TipsFile))
            using (var moves = Open(Maker.MovesFile))
                Ebi.LoadExtendedInfo(reader, Book, extended, leela, tips, moves);
            using (var masters = Open(Maker.MasterFile))
                Masters.LoadDatabaseAsync(masters, new FastReader()).Wait();
        }

        Stream Open(string name) => File.OpenRead(Path.Combine(Folder, "resources", name));

        /// <summary>
        /// Starts a new game and plays the space-separated UCI moves through Maker.Play, so ""
        /// yields the start position.
        /// </summary>
        public static IRules After(string uciMoves)
        {
            IRules rules = new Rules();
            rules.NewGame(0);
            Maker.Play(rules, uciMoves);
            return rules;
        }

        /// <summary>
        /// Maps a move sequence to its book signature index, the key the tests use to address
        /// positions in Ebi, Masters, nibblers and strategy data.
        /// </summary>
        public int Entry(string uciMoves) => Book.GetSignatureIndex(After(uciMoves).GetSignature());

        public void Dispose() => Directory.Delete(Folder, true);
    }

    /// <summary>
    /// Alone, as the arrow search sets up the app's container.
    /// </summary>
    [CollectionDefinition("Data", DisableParallelization = true)]
    public class DataCollection
    {
    }

    [Collection("Data")]
    public class DataTests : IClassFixture<DataFixture>
    {
        readonly DataFixture _data;

        public DataTests(DataFixture data)
        {
            _data = data;
        }

        [Fact]
        public void BookFindsAPositionBySignatureWithItsMovesByGames()
        {
            var rules = DataFixture.After("e2e4");
            var tree = new ChessTree();

            Assert.True(_data.Book.FindSignature(rules.GetSignature(), tree));
            // The value equals the sum of the saved moves' game counts: 650 + 300 + 150 = 1100.
            Assert.Equal(1100, tree.value);
            Assert.Equal(new[] { "e7e5", "c7c5", "e7e6" }, tree.moves.Take(tree.movesSaved).Select(m => rules.GetMoveStringUCI(m.move)));
            Assert.Equal(new[] { 650, 300, 150 }, tree.moves.Take(tree.movesSaved).Select(m => m.gamesCount));
            // Black's wins of the two e5 lines: 400 - 150 - 170 and 250 - 90 - 100.
            Assert.Equal(140, tree.moves[0].winsCount);
            // The first move record of the e4 position belongs to e7e5, its most played move, so
            // it resolves to the "e2e4 e7e5" entry.
            Assert.Equal(_data.Entry("e2e4 e7e5"), _data.Ebi.RecordToSignatureIndex(_data.Book.GetFirstMoveRecord(tree.signatureIndex)));

            // After a2a3 the position is not in the book, and GetPositionFromSignature then yields
            // a position equal to a default ChessPosition.
            Assert.False(_data.Book.FindSignature(DataFixture.After("a2a3").GetSignature(), tree));
            Assert.True(ChessPosition.SamePositions(new ChessPosition(), _data.Book.GetPositionFromSignature(DataFixture.After("a2a3").GetSignature())));

            // A route is found between book positions; to a position out of reach, after it, none.
            var route = new List<int>();
            // The route from the start to the position after e4 e5 holds two entries. The same
            // list is passed again below, so the second call must leave it empty rather than
            // append.
            _data.Ebi.FindRouteFromSItoSI(_data.Entry(""), _data.Entry("e2e4 e7e5"), route);
            Assert.Equal(2, route.Count);
            _data.Ebi.FindRouteFromSItoSI(_data.Entry("e2e4"), _data.Entry("d2d4"), route);
            Assert.Empty(route);
        }

        /// <summary>A stream that hands out at most 1000 bytes a call, as network streams may.</summary>
        class TrickleStream : MemoryStream
        {
            public TrickleStream(byte[] data) : base(data) { }
            /// <summary>
            /// Caps every read at 1000 bytes, so a reader that assumes one Read fills the request
            /// would come up short.
            /// </summary>
            public override int Read(byte[] buffer, int offset, int count) => base.Read(buffer, offset, Math.Min(count, 1000));
        }

        [Fact]
        public void FastReaderReadsAStreamThatTricklesAndEmptyReadsAtAChunksEnd()
        {
            // Two blocks of 131072 bytes plus four. A marker 5 sits in the last byte of the first
            // block, the int 77 starts the second block and 99 fills the last four bytes.
            var data = new byte[2 * 131072 + 4];
            data[131071] = 5;
            BitConverter.GetBytes(77).CopyTo(data, 131072);
            BitConverter.GetBytes(99).CopyTo(data, 2 * 131072);
            var reader = new FastReader();
            reader.InitReader(new TrickleStream(data));

            var chunk = new byte[131072];
            reader.ReadBytes(chunk, chunk.Length);
            Assert.Equal(5, chunk[131071]);
            // This zero-length read comes exactly after the first 131072 bytes. The next ReadInt32
            // must still return 77, so the empty read consumes nothing.
            reader.ReadBytes(new byte[0], 0);
            Assert.Equal(77, reader.ReadInt32());
        }

        [Fact]
        public async Task MasterGamesThroughAPositionDecodeFromIt()
        {
            const string ruyLopez = "e2e4 e7e5 g1f3 b8c6 f1b5";
            var rules = DataFixture.After(ruyLopez);
            // The callback just returns its arguments as a tuple, so Task.WhenAll yields one
            // (game, firstBit, bits) per master game through the Ruy Lopez position.
            var found = await Task.WhenAll(_data.Masters.SearchMasterGamesAsync(_data.Entry(ruyLopez), (game, firstBit, bits) => Task.FromResult((game, firstBit, bits))));

            Assert.Equal(new[] { 0, 1 }, found.Select(f => f.game));
            var masters = Maker.MakeMasterGames();
            foreach (var (game, firstBit, bits) in found)
            {
                // Decoding starts from the Ruy Lopez signature. The out ply of 5 is the number of
                // moves in that line, and the decoded moves must equal the first 11 of the
                // generated game.
                var fastGame = _data.Masters.GetFastGame(_data.Masters.GetFastGameHeader(game), firstBit, bits, new Bittree(_data.Book), rules.GetSignature(), 6, 1, out var ply);
                Assert.Equal(5, ply);
                Assert.Equal(masters[game].Moves.Take(11), Enumerable.Range(0, fastGame.MovesCount).Select(fastGame.GetMove));
            }
            Assert.Equal("Arvidsen Tor", _data.Masters.GetFastGameHeader(0).White);
        }

        [Fact]
        public async Task PlayerSearchFindsTheNearestNameAndItsGamesLeavingTheBook()
        {
            var twic = new GameDatabase();
            var file = new UncheckedLocalFileProvider(Path.Combine(_data.Server, "twic.ali"));
            await file.OpenFileAsync(reader => twic.LoadDatabaseAsync(reader));

            Assert.Equal("TWIC", file.DisplayName);
            // Lookup finds the stored lowercase name from "Lorimer". A query with no near name,
            // like "zzz", returns Index -1.
            var player = await twic.FindNearestNameAsync("Lorimer");
            Assert.Equal("lorimer jon", player.Name);
            Assert.Equal("okafor ben", (await twic.FindNearestNameAsync("okafor")).Name);
            Assert.Equal(-1, (await twic.FindNearestNameAsync("zzz")).Index);
            var results = twic.FindPlayersGames(player.Index, 100);
            var games = Maker.TwicGames();
            Assert.Equal(games.Count(g => g.White == "lorimer jon"), results.WhiteGames.Length);
            Assert.Equal(games.Count(g => g.Black == "lorimer jon"), results.BlackGames.Length);

            foreach (var result in results.WhiteGames.Concat(results.BlackGames))
            {
                // Decodes from the new-game signature, so the moves are the game from its start.
                // Single then requires exactly one generated game with that same move list.
                var fastGame = twic.GetFastGame(result, result.FirstBit, result.Resolution, new Bittree(_data.Book), Maker.NewGameSignature, 1000, 3, out _);
                var moves = Enumerable.Range(0, fastGame.MovesCount).Select(fastGame.GetMove).ToList();
                var game = games.Single(g => g.Moves.SequenceEqual(moves));

                // The position leaving the book must equal the one reached after the game's
                // BookPlies moves, and played must be the move right after them.
                twic.GetPositionLeavingBook(result, 3, _data.Book, 100, out var position, out _, out var played, out _);
                IRules rules = new Rules();
                rules.NewGame(0);
                foreach (var move in game.Moves.Take(game.BookPlies)) rules.MakeMove(move, 0);
                Assert.True(ChessPosition.SamePositions(rules.GetCurrentPosition(), position));
                Assert.Equal(game.Moves[game.BookPlies], played);
            }
        }

        [Fact]
        public void SimilarityMaskCoversOnlyTheGamesBits()
        {
            var twic = new GameDatabase();
            new UncheckedLocalFileProvider(Path.Combine(_data.Server, "twic.ali")).OpenFileAsync(reader => twic.LoadDatabaseAsync(reader)).Wait();
            var game = twic.FindPlayersGames(0, 100).WhiteGames[0];

            Assert.Equal(game.Resolution, twic.GetSimilarityMaskForGame(game.FirstBit, game.Resolution).Length);
        }

        [Fact]
        public async Task NibblersOfAPositionComeFromTheGamesThroughIt()
        {
            // InitAsync must complete before GameSearch or CandidateSearch is used.
            var nibblers = new NibblerBase(Path.Combine(_data.Server, "Selectivity.dat"), _data.Book);
            await nibblers.InitAsync();

            var decisions = nibblers.GameSearch.SearchGamesContainingPosition(_data.Entry("d2d4 d7d5"));
            var candidates = nibblers.CandidateSearch.GetCandidatePositions(decisions);

            // Master games 8 and 9 follow the Slav line; each leaves a decision at ply 14.
            Assert.Equal(2, candidates.Count);
            Assert.True(decisions[0].value >= decisions[1].value);
            Assert.True(ChessPosition.SamePositions(decisions[0].position, candidates[0].Position));
            var masters = Maker.MakeMasterGames();
            var game = masters.FindIndex(g => ChessPosition.SamePositions(Position(g, Maker.DecisionPly), candidates[0].Position));
            Assert.Contains(game, new[] { 8, 9 });
            // The top byte of each nibbler is compared with values derived from the game index.
            // Game 8 gives 50 + 0·5 = 50 and 44 − 1 = 43, and game 9 gives 55 and 42.
            Assert.Equal(new[] { 50 + game % 4 * 5, 44 - game % 7 }, candidates[0].Nibblers.Select(n => n >> 24));
        }

        [Fact]
        public async Task EachArrowSearchFindsItsPositionsFromTheStart()
        {
            // Resets the process-wide container and registers a theme factory before Behavior is
            // built and initialized.
            IOC.Init();
            var themeFactory = new DefaultThemeFactory<System.Drawing.Color>(new ColorPaletteFactory(), c => c);
            themeFactory.SetTheme(0);
            IOC.RegisterInstance<IThemeFactory<System.Drawing.Color>>(themeFactory);
            var behavior = new Behavior(_data.Ebi, _data.Book, _data.Entry(""));
            await behavior.InitializeAsync();

            foreach (var (method, marked) in new[] { (OpeningObjectMethod.LeelaTips, Maker.Tips), (OpeningObjectMethod.EngineTricks, Maker.Tricks) })
            {
                // Each expected position is the first m.Ply moves of the Maker line the marked
                // entry names.
                var expected = marked.Select(m => DataFixture.After(string.Join(" ", Maker.Lines[m.Line].Moves.Split(' ').Take(m.Ply)))).ToList();
                var found = new List<int>();
                for (var press = 0; press < 3; press++)
                {
                    var group = await behavior.SearchAsync(method);
                    var k = expected.FindIndex(r => ChessPosition.SamePositions(r.GetCurrentPosition(), ((IBoardPosition)group).Position));
                    var arrow = ((IBoardArrows)group).Arrows.GetArrow(0);
                    // Only the first four characters of the marked move are used as the UCI from
                    // and to squares, which drops any promotion letter.
                    var move = expected[k].GetMoveIndexFromUciCode(marked[k].Moves.Substring(0, 4));
                    Assert.Equal(expected[k].GetStartSquare(move), arrow.ArrowStartSquare());
                    Assert.Equal(expected[k].GetEndSquare(move), arrow.ArrowEndSquare());
                    found.Add(k);
                }
                // A repeated press steps to the next position and wraps.
                Assert.Equal(new[] { found[0], 1 - found[0], found[0] }, found);
            }

            // From the start position, the crossroads search gives exactly two arrows.
            var crossroads = (IBoardArrows)await behavior.SearchAsync(OpeningObjectMethod.Crossroads);
            Assert.True(ChessPosition.SamePositions(DataFixture.After("").GetCurrentPosition(), ((IBoardPosition)crossroads).Position));
            Assert.Equal(2, crossroads.Arrows.GetArrowsCount());
            Assert.Equal(ArrowType.Nibbler80, NibblerPercentageToArrowType.Get(97));
        }

        /// <summary>
        /// Replays the first plies moves of a generated game from a new game and returns the
        /// position reached.
        /// </summary>
        static ChessPosition Position(Game game, int plies)
        {
            IRules rules = new Rules();
            rules.NewGame(0);
            foreach (var move in game.Moves.Take(plies)) rules.MakeMove(move, 0);
            return rules.GetCurrentPosition();
        }

        [Fact]
        public void PlansOfAPositionAreReadAndSortedAroundTheSelectedOne()
        {
            var provider = new DefaultStrategyProvider();
            provider.CompressedAnalysis.Open(Path.Combine(_data.Server, "Maneuvers.cmn"));
            // Plans are read for the start position's entry from Maneuvers.cmn, which must be
            // opened first.
            provider.ReadAnalysis(_data.Entry(""));

            // With -1 nothing is selected, so plans keep their original order and carry no
            // highlight.
            var plans = provider.SortAnalysis(-1);
            Assert.NotEmpty(plans);
            Assert.Equal(Enumerable.Range(0, plans.Count), plans.Select(p => p.OriginalIndex));
            Assert.All(plans, p => Assert.Equal(PlanHighlight.NoHighlight, p.Highlight));
            var maneuver = provider.CompressedAnalysis.GetCompressedManeuver(0);
            Assert.True(ChessPosition.SamePositions(DataFixture.After("").GetCurrentPosition(), maneuver.Position));
            StrategyTranslations.GetStartEnd(maneuver.Move, out var start, out var end);
            // Squares run 0 to 63 with file = square % 8 and rank = square / 8 + 1. For example,
            // 12 gives "e2", and the move text must start with the start square and end with the
            // end square.
            Assert.Matches("^" + (char)('a' + start % 8) + (start / 8 + 1) + "-.*" + (char)('a' + end % 8) + (end / 8 + 1) + "$", plans[0].Move);

            // Selecting the last plan moves it to the front with the Selected highlight. The
            // remaining highlights follow in ascending order.
            var selected = provider.SortAnalysis(plans.Count - 1);
            Assert.Equal(PlanHighlight.Selected, selected[0].Highlight);
            Assert.Equal(plans.Count - 1, selected[0].OriginalIndex);
            Assert.Equal(plans[plans.Count - 1].GeneralStringInfo, selected[0].GeneralStringInfo);
            Assert.Equal(selected.Select(p => p.Highlight).OrderBy(h => h), selected.Select(p => p.Highlight));

            // GetEntryCount is one past the last valid index, and reading analysis there gives no
            // plans.
            provider.ReadAnalysis(_data.Book.GetEntryCount());
            Assert.Empty(provider.SortAnalysis(-1));
        }
    }
}
