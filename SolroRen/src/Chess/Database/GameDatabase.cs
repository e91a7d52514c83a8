/*
 * Loads a binary game database and answers queries about its players and games. The data is a
 * table of player names, one packed 64-bit header and two rating bytes per game, and a bitstream
 * holding every game's compressed moves back to back; masterbases also carry extra per-game data
 * and a flat signature index. A game's first bit is the sum of the header resolutions of all
 * earlier games, so readers either receive that offset or rebuild the running sum. Moves are
 * decoded by replaying them on a fresh Rules instance while a ChessTree cursor follows the opening
 * book. LoadDatabaseAsync must finish before any query, and Free releases the loaded arrays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using SolroRen.Chess.Book;
using SolroRen.Chess.Database.BitDatabases;
using SolroRen.Chess.Database.FastGames;
using SolroRen.Chess.Database.Implementations;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Comparers;
using SolroRen.Graphics;
using SolroRen.Misc;
using SolroRen.Util;

namespace SolroRen.Chess.Database
{
    /// <summary>
    /// All query methods read the fields that LoadDatabaseAsync fills. Only SearchPlayersGames and
    /// FindPlayersGames spread work over threads, and each of them locks the shared lists it
    /// appends to.
    /// </summary>
    public class GameDatabase : IMasterBase, IGameDatabase, IPlayerBase, IFreeResources
    {
        /// <summary>
        /// When readID is set, the first uint of the data must equal one of these two IDs. Only the
        /// masterbase ID also causes the special data and the search index to be read.
        /// </summary>
        private const uint ALIEN_CHESS_PLAYBASE_BINARY_ID = 0xF075E3AA;
        private const uint ALIEN_CHESS_MASTERBASE_BINARY_ID = 0xE0DF41AF;
        /// <summary>
        /// Upper bound on the number of bits GetSimilarityMaskForGame copies, whatever resolution
        /// is requested.
        /// </summary>
        private const int MaxGameBitsMask = 512;
        /// <summary>
        /// Signature looked up in the book before the first move, so the tree cursor starts at the
        /// initial position's node.
        /// </summary>
        private const ulong NEW_GAME_SIGNATURE = 13632671152239277396UL;

        #region Interface data members.

        /// <summary>
        /// Selectors handed through to Bitbase.ReadCompressedMove. NOPATTERNS is the only value for
        /// which the decoders here skip positioning the book cursor at the start node.
        /// </summary>
        public const int COMPRESSION_ALGORITHM_2BITBOOK = 0;
        public const int COMPRESSION_ALGORITHM_NOPATTERNS = 1;
        public const int COMPRESSION_ALGORITHM_1BITBOOK = 2;
        public const int COMPRESSION_ALGORITHM_DYNAMIC7 = 3;

        #endregion

        #region Private data members.

        /// <summary>
        /// Holds the compressed moves of all games, concatenated in header order.
        /// </summary>
        private Bitbase _bitbase;
        int _numPlayers;
        /// <summary>
        /// Set to 0 when loading fails, which makes every per-game loop in this class run zero
        /// times.
        /// </summary>
        int _numGames;
        /// <summary>
        /// A run of records, each a length byte followed by that many name bytes, so a record spans
        /// length + 1 bytes. For example, "tal" is stored as 3,'t','a','l'.
        /// </summary>
        byte[] _playersData;


        /// <summary>
        /// Byte offset into _playersData of every 100th record. Entry k is the offset of player 100
        /// * k, which limits a name lookup to walking at most 99 records.
        /// </summary>
        private int[] _mileStonePlayers;
        /// <summary>
        /// One compressed rating byte per game, indexed like the headers and expanded by
        /// GameHeader.DecompressRating.
        /// </summary>
        private MarshalArray _whiteRatings;
        private MarshalArray _blackRatings;

        /// <summary>
        /// Assigned only for masterbases. In SearchMasterGamesAsync, the low 8 bits of a game's
        /// uint give how many searchData entries belong to that game.
        /// </summary>
        private MarshalArray _specialData;
        /// <summary>
        /// One ulong per game, from which GameHeader extracts the players, year, result, type and
        /// total bit resolution.
        /// </summary>
        private MarshalArray _headerData;
        #endregion

        #region Interface methods

        /// <summary>
        /// Loads GameDatabase from a reader.
        /// Will set _numGames to 0, if there were problem while reading data.
        /// </summary>
        /// <param name="reader">Reader positioned at the playbase / masterbase data.</param>
        /// <param name="readID">Whether the magic constant is read first.</param>
        public Task LoadDatabaseAsync(FastReader reader, bool readID = true)
        {
            return Task.Run(() =>
            {
                try
                {
                    // Stays 0 when readID is false, so in that case the masterbase-only blocks at
                    // the end are never read.
                    uint magicConstant = 0;
                    // Read magic constant.
                    if (readID)
                    {
                        magicConstant = reader.ReadUInt32();
                        // Throwing here lands in the catch below, so an unrecognized ID ends with
                        // _numGames = 0 instead of a faulted task.
                        if (magicConstant != ALIEN_CHESS_MASTERBASE_BINARY_ID && magicConstant != ALIEN_CHESS_PLAYBASE_BINARY_ID)
                        {
                            throw new Exception();
                        } // Database is not master base nor play base.
                    }

                    // Skip the bitbase signature.
                    _ = reader.ReadUInt32();
                    // Read players array.
                    this._numPlayers = reader.ReadInt32();
                    // The block's byte length is stored apart from the player count because
                    // records vary in size. Both are needed: the length to read the block, the
                    // count to walk it.
                    int playersBytes = reader.ReadInt32();
                    this._playersData = new byte[playersBytes];
                    reader.ReadBytes(this._playersData, playersBytes);

                    // Read games headers.
                    this._numGames = reader.ReadInt32();
                    this._headerData = new MarshalArray();
                    // Sized as _numGames * 8 bytes, giving one ulong header per game.
                    this._headerData.Init(reader, _numGames * sizeof(ulong), 0);

                    // Read white ratings:
                    this._whiteRatings = new MarshalArray();
                    // One byte per game; the black ratings follow in the same layout.
                    this._whiteRatings.Init(reader, this._numGames, 0);

                    // Read black ratings:
                    this._blackRatings = new MarshalArray();
                    this._blackRatings.Init(reader, this._numGames, 0);

                    // Read the bitbase:
                    this._bitbase = new Bitbase(reader);

                    // Create helper 'milestone' pointers
                    this.CreateMileStonePlayers();

                    // Runs only when the ID was actually read and identified a masterbase.
                    if (magicConstant == ALIEN_CHESS_MASTERBASE_BINARY_ID)
                    {
                        this._specialData = new MarshalArray();
                        // A fixed-size block comes first, then a length-prefixed run of ints that
                        // is read one value at a time.
                        this._specialData.Init(reader, 2041484, 0);
                        int searchDataLength = reader.ReadInt32();
                        this.searchData = new int[searchDataLength];
                        for (int i = 0; i < searchDataLength; i++)
                        {
                            this.searchData[i] = reader.ReadInt32();
                        }
                    }
                }
                catch
                {
                    // Fields assigned before the failure keep their values. Zeroing the game count
                    // is what keeps later per-game queries from reading incomplete data.
                    this._numGames = 0;
                }
            });
        }

        public Task LoadDatabaseAsync(Stream stream, FastReader reader, bool readID = true)
        {
            // The reader is bound to the stream synchronously, before the background load starts.
            reader.InitReader(stream, int.MaxValue);
            return LoadDatabaseAsync(reader, readID);
        }

        public Task LoadDatabaseAsync(string file, FastReader reader)
        {
            // FileMode.Open throws from this call itself when the file is missing, not from the
            // returned task.
            return LoadDatabaseAsync(new FileStream(file, FileMode.Open, FileAccess.Read), reader);
        }

        /// <summary>
        /// Gets player name for a specific player.
        /// </summary>
        /// <param name="player">Player id.</param>
        /// <returns>Player name.</returns>
        public string GetPlayerName(int player)
        {
            StringBuilder sb = new StringBuilder();
            // Starts from the nearest milestone at or below the player. For player 237, that is
            // milestone 2 (player 200's offset), followed by 37 record skips.
            int startPos = _mileStonePlayers[player / 100];
            for (int i = (player / 100) * 100; i < player; i++)
            {
                // Skipping a record means jumping over its length byte plus its name bytes.
                startPos += _playersData[startPos] + 1;
            }
            int nameLength = _playersData[startPos++];
            // Starting at a space capitalizes the first letter, and every letter after a space is
            // capitalized too, so "john smith" comes back as "John Smith".
            char previousChar = ' ';
            for (int i = 0; i < nameLength; i++)
            {
                // Each byte becomes one char directly, with no text decoding.
                char nextChar = (char)_playersData[startPos + i];
                if (previousChar == ' ')
                {
                    nextChar = char.ToUpper(nextChar);
                }
                sb.Append(nextChar);
                previousChar = nextChar;
            }
            return sb.ToString();
        }

        public IFastGameHeader GetFastGameHeader(int game)
        {
            // Players, year, result and type come from the packed header; the ratings come from
            // the two byte arrays at the same game index.
            ulong header = this._headerData.GetUlong(game);
            int white = GameHeader.GetWhite(header);
            int black = GameHeader.GetBlack(header);
            string whiteName = GetPlayerName(white);
            string blackName = GetPlayerName(black);
            int year = GameHeader.GetYear(header);
            int result = GameHeader.GetResult(header);
            int whiteRating = GameHeader.DecompressRating(this._whiteRatings.GetByte(game));
            int blackRating = GameHeader.DecompressRating(this._blackRatings.GetByte(game));
            int type = GameHeader.GetType(header);
            return new FastGameHeader(whiteName, blackName, year, result, whiteRating, blackRating, type);
        }

        public BitArray GetSimilarityMaskForGame(int firstBit, int resolution)
        {
            // Reads the game's bits, at most MaxGameBitsMask of them.
            int trueResolution = Math.Min(resolution, GameDatabase.MaxGameBitsMask);
            // Compares raw compressed bits rather than decoded moves, so two games share a prefix
            // here only while their encodings match.
            MarshalBitReader bitReader = this._bitbase.InstantiateBitReader(firstBit);
            BitArray similarityMask = new BitArray(trueResolution);
            for (int i = 0; i < trueResolution; i++)
            {
                similarityMask[i] = bitReader.ReadValue(1) == 1;
            }
            return similarityMask;
        }

        /// <summary>
        /// Returns the length of the common prefix between the mask and the game's bits starting at
        /// firstBit. A null mask gives 0. For example, mask 1,0,1 against bits 1,1,… returns 1.
        /// </summary>
        public int GetSimilarityValue(BitArray mask, int firstBit, int resolution)
        {
            if (mask == null)
            {
                return 0;
            }
            // Never reads past the mask, even when the requested resolution is larger.
            int realResolution = Math.Min(resolution, mask.Length);
            MarshalBitReader bitReader = this._bitbase.InstantiateBitReader(firstBit);
            for (int i = 0; i < realResolution; i++)
            {
                if (mask[i] != (bitReader.ReadValue(1) == 1))
                {
                    return i;
                }
            }
            // Reached when all compared bits match; the mask's full length is then returned.
            return mask.Length;
        }

        /// <summary>
        /// Decodes a game from firstBit and returns each move and every board state, starting with
        /// the initial one. crossedSignatureAtPly is the first ply whose position has the target
        /// signature, or -1 if no position matches. Decoding stops when resolution bits are used up
        /// or after movesAfterSignature moves played from the matching position onward.
        /// </summary>
        public IFastGame GetFastGame(IFastGameHeader fastGameHeader, int firstBit, int resolution, IBitTree book, ulong signature, int movesAfterSignature, int compressionAlgorithm, out int crossedSignatureAtPly)
        {
            List<byte> moves = new List<byte>();
            List<Internal.BoardState> boardStates = new List<Internal.BoardState>();
            Internal.IRules rules = new Internal.DefaultRules.Rules();
            crossedSignatureAtPly = -1;
            rules.NewGame(0);
            // Turns true at the first position missing from the book and stays true; the decoder
            // receives it as the book-exit flag.
            bool left = false;
            boardStates.Add(new Internal.BoardState(rules));
            MarshalBitReader reader = this._bitbase.InstantiateBitReader(firstBit);

            ChessTree ct = new ChessTree();
            // For NOPATTERNS the cursor is not placed at the start node, but the book is still
            // queried after each move below.
            if (compressionAlgorithm != GameDatabase.COMPRESSION_ALGORITHM_NOPATTERNS)
            book.FindSignature(NEW_GAME_SIGNATURE, ct);

            bool unlocked = false;
            int ply = 0;
            // Bits used are measured from the reader's position, so the loop ends once the game's
            // allotted bits are consumed.
            while (reader.CurrentPosition-firstBit < resolution && movesAfterSignature>0)
            {
                if (rules.GetSignature() == signature)
                {
                    unlocked = true;
                    if (crossedSignatureAtPly == -1)
                    {
                        crossedSignatureAtPly = ply;
                    }
                }
                // The counter only runs down after the signature is reached. Example: with
                // movesAfterSignature = 3 and the match at ply 10, plies 10, 11 and 12 are
                // decoded, and the loop stops after 13 moves.
                if (unlocked)
                {
                    movesAfterSignature--;
                }
                // The decoder needs the current move count from the rules and the book node, so
                // rules and book cursor must be advanced after every move before the next read.
                int move = this._bitbase.ReadCompressedMove(reader, left, rules.NumMoves, ct, compressionAlgorithm);
                moves.Add((byte)move);
                rules.MakeMove(move,0);
                // Once out of book the book is no longer searched, and ct stays where the last
                // lookup left it.
                if (!left && !book.FindSignature(rules.GetSignature(), ct))
                {
                    left = true;
                }
                boardStates.Add(new BoardState(rules));
                ply++;
            }
            return new FastGame(fastGameHeader, moves, boardStates);
        }
        #endregion


        #region Private methods.

        private void CreateMileStonePlayers()
        {
            if (_numGames == 0)
                return;
            // Ceiling of _numPlayers / 100. For 250 players this gives (249 / 100) + 1 = 3
            // milestones, at players 0, 100 and 200.
            int milestones = (_numPlayers - 1) / 100 + 1;
            this._mileStonePlayers = new int[milestones];
            int bytePosition = 0;
            // Walks every record once, writing the running offset whenever the index is a multiple
            // of 100.
            for (int i = 0; i < _numPlayers; i++)
            {
                if (i % 100 == 0)
                {
                    this._mileStonePlayers[i / 100] = bytePosition;
                }
                bytePosition += _playersData[bytePosition] + 1;
            }
        }

        /// <summary>
        /// Finds player by name.
        /// </summary>
        /// <param name="name">Name to look for.</param>
        /// <returns>Player name and index, if found, otherwise index = -1.</returns>
        public async Task<PlayerInfo> FindNearestNameAsync(string name)
        {
            // The query is trimmed, lower-cased and stripped of diacritics, then compared byte by
            // byte against stored records.
            var szName = DiacriticsNormalizer.RemoveDiacritics(name.Trim().ToLowerInvariant());
            PlayerInfo pInfo = null;
            await Task.Run(() =>
            {
                // Binary search over the milestone names. Its result is the last milestone block
                // that the query does not sort before.
                int m = (_numPlayers - 1) / 100 + 1;
                int pos0 = -1;
                int pos, mid;
                int l = 0;
                int h = m - 1;
                while (true)
                {
                    pos = pos0;
                    // Rounding up keeps l = mid from stalling when l and h are adjacent.
                    mid = (l + h + 1) / 2;
                    var res = ComparePlayer(_mileStonePlayers[mid], szName);

                    // A negative result means the query sorts before this milestone's name. A
                    // positive one, including 2 (the stored name is a prefix of the query), moves
                    // the lower bound up to this milestone.
                    if (res < 0)
                    {
                        h = mid - 1;
                    }
                    else if (res > 0)
                    {
                        l = mid;
                    }
                    else
                    {
                        // An exact match on a milestone name returns immediately with player index
                        // mid * 100.
                        int pos1 = _mileStonePlayers[mid];
                        pInfo = new PlayerInfo(GetPlayerStringFromByte(pos1), pos1, mid * 100);
                        return;
                    }

                    // The search ends when the same mid comes up twice in a row. Example with 3
                    // milestones: mid goes 1, 2, 1, 1, then stops with pos0 = 1, so the scan
                    // starts at player 100.
                    if (pos == mid)
                        break;
                    pos0 = mid;
                }

                // Converts the milestone number into the index of its first player; from here on
                // mid is a player index.
                mid *= 100;
                int candidateIndex = -1;
                int candidatePosition = -1;
                bool skipFirst = false;

                // Linear scan from that block's first record until a decision is reached or the
                // player list ends.
                int index = _mileStonePlayers[pos0];
                while (true)
                {
                    if (mid == _numPlayers)
                        break;
                    int res = ComparePlayer(index, szName);
                    // 2 means the stored name is a prefix of the query. The latest such name is
                    // kept as the candidate.
                    if (res == 2)
                    {
                        candidatePosition = index;
                        candidateIndex = mid;
                    }
                    else if (res == -2)
                    {
                        // -2 means the query is a prefix of the stored name. Only the first such
                        // name is kept, though a later 2 result can still replace it.
                        if (!skipFirst)
                        {
                            candidatePosition = index;
                            candidateIndex = mid;
                            skipFirst = true;
                        }
                    }
                    else if (res == 0)
                        break;
                    else if (res == -1)
                    {
                        // -1 means the scan has passed where the query would sort. A remembered
                        // prefix candidate wins; without one, the current record, the first name
                        // after the query, is returned.
                        if (candidateIndex > -1)
                        {
                            index = candidatePosition;
                            mid = candidateIndex;
                            break;
                        }
                        else
                            break;
                    }

                    // Advances the player index and the byte offset together, keeping them on the
                    // same record.
                    mid++;
                    index += _playersData[index] + 1;
                }

                // Running past the last player returns a remembered prefix candidate; with none,
                // nothing was found and the result then carries index -1.
                if (mid == _numPlayers)
                {
                    if (candidateIndex == -1)
                    {
                        pInfo = new PlayerInfo("", -1, -1);
                        return;
                    }
                    index = candidatePosition;
                    mid = candidateIndex;
                }
                // The name is returned as stored, without the capitalization GetPlayerName
                // applies, together with its byte offset and player index.
                pInfo = new PlayerInfo(GetPlayerStringFromByte(index), index, mid);
            });
            return pInfo;
        }

        private string GetPlayerStringFromByte(int position)
        {
            StringBuilder sb = new StringBuilder();
            // Reads the length byte first, then that many bytes, each turned straight into a char.
            for (int nameLength = _playersData[position++], i = 0; i < nameLength; i++)
            {
                sb.Append((char)_playersData[position++]);
            }

            return sb.ToString();
        }

        private int ComparePlayer(int byteIndex, string name)
        {
            // Compares only as many bytes as the shorter of the two names. The result on a full
            // prefix match records which one was longer.
            int count = _playersData[byteIndex++];
            int specialReturn = 0;
            // Stored name longer: if the prefix matches, -2 is returned. For stored "smith" and
            // query "smi", the three bytes compared are equal, so the result is -2.
            if (count > name.Length)
            {
                count = name.Length;
                specialReturn = -2;
            }
            else if (count < name.Length)
                specialReturn = 2;
            // The query is encoded to UTF-8 so it is compared in the same byte form as the
            // records.
            byte[] nameToBytes = Encoding.UTF8.GetBytes(name);
            for (int i = 0; i < count; i++)
            {
                // ±1 reports the first differing byte: -1 when the query sorts before the stored
                // name, 1 when after.
                if (nameToBytes[i] < _playersData[byteIndex+i])
                    return -1;
                if (nameToBytes[i] > _playersData[byteIndex + i])
                    return 1;
            }

            // 0 only when both lengths are equal and every byte matches.
            return specialReturn;
        }

        public IGameSearchResults FindPlayersGames(int playerIndex, int maxGames)
        {
            List<int> whiteGameIndices = new List<int>();
            List<int> blackGameIndices = new List<int>();
            List<IFastGameWithResolution> whiteGames = new List<IFastGameWithResolution>();
            List<IFastGameWithResolution> blackGames = new List<IFastGameWithResolution>();
            // One extra slot holds the end offset of the last game, so every game's length is
            // firstBits[i + 1] - firstBits[i].
            int[] firstBits = new int[_numGames + 1];
            // Headers are scanned in parallel. The index lists fill in scheduling order, and the
            // locks are needed because List is not synchronized.
            Parallel.For(0, _numGames, (i, loop) =>
            {
                ulong header = this._headerData.GetUlong(i);
                firstBits[i] = GameHeader.GetTotalResolution(header);
                if (playerIndex == GameHeader.GetWhite(header))
                {
                    lock (whiteGameIndices)
                    {
                        whiteGameIndices.Add(i);
                    }
                }
                else if (playerIndex == GameHeader.GetBlack(header))
                {
                    lock (blackGameIndices)
                    {
                        blackGameIndices.Add(i);
                    }
                }
            });
            // Turns the stored resolutions into start offsets. Resolutions 30, 50 and 20 become
            // starts 0, 30 and 80.
            int currentBit = 0;
            for (int i = 0; i < _numGames; i++)
            {
                int val = firstBits[i];
                firstBits[i] = currentBit;
                currentBit += val;
            }

            if (_numGames > 0)
            {
                // Adds the end sentinel: with the example above, 80 + 20 = 100.
                firstBits[_numGames] = firstBits[_numGames - 1] + GameHeader.GetTotalResolution(this._headerData.GetUlong(_numGames - 1));
            }
            // Pass 0 builds the white games and pass 1 the black games, from the same offset
            // table.
            for (int k = 0; k < 2; k++)
            {
                List<int> gameIndices = k == 0 ? whiteGameIndices : blackGameIndices;
                List<IFastGameWithResolution> games = k == 0 ? whiteGames : blackGames;
                for (int i = 0; i < gameIndices.Count; i++)
                {
                    int gameIndex = gameIndices[i];
                    FastGameWithResolution newGame = new FastGameWithResolution(GetFastGameHeader(gameIndex), firstBits[gameIndex], firstBits[gameIndex + 1] - firstBits[gameIndex], this);
                    games.Add(newGame);
                }
            }
            var comparer = new FastGameHeaderComparer();
            whiteGames.Sort(comparer);
            blackGames.Sort(comparer);
            // After sorting, only the first maxGames entries of each color are kept.
            while (whiteGames.Count > maxGames)
            {
                whiteGames.RemoveAt(whiteGames.Count-1);
            }
            while (blackGames.Count > maxGames)
            {
                blackGames.RemoveAt(blackGames.Count - 1);
            }
            return new GameSearchResults(whiteGames.ToArray(), blackGames.ToArray());
        }

        /// <summary>
        /// Complex player search.
        /// </summary>
        public void SearchPlayersGames(GameFilter pFilter,
            Bittree openingsBook,
            BookParameters parameters,
            List<int> gameData,
            List<Sidestep> sidestepDataW,
            List<Sidestep> sidestepDataB,
            List<Sidestep> openingsDataW,
            List<Sidestep> openingsDataB,
            TheoryScore theoryScore,
            RatingProgress ratingProgress,
            List<GameProperties> gamePropertyList,
            PlayerTree playerTree,
            bool justTree, List<SurpriseInfo> surpriseW, List<SurpriseInfo> surpriseB, double surpriseEntropyRatio)
        {
            // In tree-only mode the caller's result lists are left untouched; only the score
            // totals and the player tree are rebuilt.
            if (!justTree)
            {
                sidestepDataW.Clear();
                sidestepDataB.Clear();
                openingsDataW.Clear();
                openingsDataB.Clear();
                gameData.Clear();
            }

            // Totals start at zero here; each worker's sums are added in localFinally.
            theoryScore.gamesCount = theoryScore.numRelevantMoves = theoryScore.totalBookMoves =
            theoryScore.whiteGames = theoryScore.whiteWins = theoryScore.whiteDraws =
            theoryScore.blackGames = theoryScore.blackDraws = theoryScore.blackWins = 0;
            theoryScore.totalScore = 0;

            playerTree.gameIDs.Clear();
            playerTree.treeData.Clear();
            playerTree.playerID = pFilter.player;

            // Games are bucketed by years before the current year; slot 0 is the current year and
            // slot 127 the oldest tracked.
            int currentYear = DateTime.Now.Year;
            ChessYear[] years = new ChessYear[128];
            for (int i = 0; i < 128; i++)
            {
                years[i] = new ChessYear(0, 0);
            }

            // Start values that the first real rating replaces, since min and max are only updated
            // by comparison.
            int minRating = 4000;
            int maxRating = 0;
            // Stays -1 when no accepted game falls within the tracked years, and then the rating
            // progress list stays empty.
            int maxYearIndex = -1;

            gamePropertyList.Clear();

            List<int> gamesOfParticularPlayer = new List<int>();
            var headerLock = new object();
            // Unlike FindPlayersGames there is no end sentinel, because each game's length is read
            // from its own header later.
            int[] firstBits = new int[_numGames];

            // First pass: pick the player's games that pass the color, result, year and type
            // filters. Per the checks below, result 0 is a white win, 1 a draw and 2 a black win.
            Parallel.For(0, _numGames, (i, loop)=>
            {
                var header = _headerData.GetUlong(i);
                firstBits[i] = GameHeader.GetTotalResolution(header);
                if ((pFilter.whiteGames && pFilter.player == GameHeader.GetWhite(header)) || (pFilter.blackGames && pFilter.player == GameHeader.GetBlack(header)))
                {
                    // If the player appears on both sides of a game, the game is treated as a
                    // white game.
                    bool isWhite = pFilter.player == GameHeader.GetWhite(header);
                    int result = GameHeader.GetResult(header);
                    if ((result == 0 && (pFilter.wins && isWhite || pFilter.loses && !isWhite)) || (result == 1 && pFilter.draws) || (result == 2 && (pFilter.wins && !isWhite || pFilter.loses && isWhite)))
                    {
                        int year = GameHeader.GetYear(header);
                        // A to value of -1 removes the upper year bound.
                        if (year >= pFilter.from && (year <= pFilter.to || pFilter.to == -1))
                        {
                            int gameType = GameHeader.GetType(header);
                            // Only type 2 (fast) and type 0 (normal) can pass; any other type is
                            // dropped.
                            if ((pFilter.fastGames && gameType == 2) || (pFilter.normalGames && gameType == 0))
                            {
                                lock(headerLock)
                                {
                                    gamesOfParticularPlayer.Add(i);
                                }
                            }
                        }
                    }
                }
            });

            // Same running sum as in FindPlayersGames: each slot changes from a length to a start
            // bit.
            int currentBit = 0;
            for (int i = 0; i < _numGames; i++)
            {
                int val = firstBits[i];
                firstBits[i] = currentBit;
                currentBit += val;
            }


            int filteredGamesCount = gamesOfParticularPlayer.Count;

            // Second pass, one task per filtered game. Each worker gets its own book copy, rules,
            // tree, bitbase copy, scratch lists and two score objects, so decoding shares no
            // mutable state. Shared outputs are appended under locks.
            Parallel.ForEach(Enumerable.Range(0, filteredGamesCount).ToArray(),
            localInit: 
                () => {return new { f_book = new Bittree(openingsBook), 
                    f_rules = new Rules(), 
                    f_tree = new ChessTree(),
                    f_bitbase = new Bitbase(_bitbase),
                    f_tempSidesteps = new List<Sidestep>(),
                    f_tempOpenings = new List<Sidestep>(),
                    f_tempBranchingList = new List<Branching>(),
                    f_tempPlayerTree = new List<SignatureMovesFast>(),
                    f_gameEntropy = new List<int>(),
                    f_localScore = new TheoryScore(),
                    f_perThreadScore = new TheoryScore()
                };},
            body: (filteredIndex, loop, localInit) =>
            {
                var book = localInit.f_book;
                Internal.IRules rules = localInit.f_rules;
                var tree = localInit.f_tree;
                var f_bitbase = localInit.f_bitbase;
                List<Sidestep> f_tempSidesteps = localInit.f_tempSidesteps;
                List<Sidestep> f_tempOpening = localInit.f_tempOpenings;
                List<Branching> f_tempBranchingList = localInit.f_tempBranchingList;
                List<SignatureMovesFast> f_tempPlayerTree = localInit.f_tempPlayerTree;
                List<int> f_entropyList = localInit.f_gameEntropy;
                TheoryScore localScore = localInit.f_localScore;
                TheoryScore perThreadScore = localInit.f_perThreadScore;

                // Entries of gamesOfParticularPlayer are in parallel completion order, so the
                // accepted-game order depends on scheduling unless sorted later.
                int currentGame = gamesOfParticularPlayer[filteredIndex];
                ulong header = this._headerData.GetUlong(currentGame);

                // The scratch lists are reused for every game a worker handles, so they must be
                // emptied first.
                f_tempSidesteps.Clear();
                f_tempOpening.Clear();
                f_tempBranchingList.Clear();
                f_tempPlayerTree.Clear();
                f_entropyList.Clear();

                // Each list holds one blank entry. When an entry is filled, a fresh blank one is
                // appended, so the trailing entry normally has count 0 and is skipped when results
                // are copied out.
                Sidestep sidestep = new Sidestep();
                Sidestep ssOpening = new Sidestep();
                f_tempSidesteps.Add(sidestep);
                f_tempOpening.Add(ssOpening);

                rules.NewGame(0);
                // hasSignature says whether the position before the next move is in the book; the
                // lookup also moves the tree cursor to that node.
                bool hasSignature = book.FindSignature(NEW_GAME_SIGNATURE, tree);
                // Becomes true at the first position missing from the book and never resets; the
                // decoder receives it as the book-exit flag.
                bool assignSignature = false;
                MarshalBitReader reader = f_bitbase.InstantiateBitReader(firstBits[currentGame]);
                // Starts true only when a position filter is set, and is cleared once that
                // position occurs. A game is accepted only when it is false, so without the filter
                // every filtered game is accepted.
                bool isSimilarB = pFilter.position;
                bool isOpeningB = true;
                bool isSidestepB = true;
                // The loop keeps decoding while any of these five flags still needs data.
                bool removeEntropy = true;
                bool removeBookValue = true;
                // 0 for white, 1 for black. Since ply 0 is white's move, ply % 2 == heroColor
                // selects the player's own moves.
                int heroColor = GameHeader.GetWhite(header) == pFilter.player ? 0 : 1;


                // Per-game sums start at zero and are added to the per-thread totals only if the
                // game is accepted.
                localScore.gamesCount = localScore.numRelevantMoves = localScore.totalBookMoves = 0;
                localScore.totalScore = 0;

                bool isWhite = pFilter.player == GameHeader.GetWhite(header);
                int gameYear = GameHeader.GetYear(header);
                int playerRating = isWhite ? GameHeader.DecompressRating(this._whiteRatings.GetByte(currentGame)) : GameHeader.DecompressRating(this._blackRatings.GetByte(currentGame));
                int opponentRating = isWhite ? GameHeader.DecompressRating(this._blackRatings.GetByte(currentGame)) : GameHeader.DecompressRating(this._whiteRatings.GetByte(currentGame));
                // pos counts bits used, from reader position deltas, and the loop ends when it
                // reaches this length.
                int gameLength = GameHeader.GetTotalResolution(header);
                int pos = 0;
                int ply = 0;

                // Ends early once every analysis is finished, or in position mode once plySearch
                // plies pass without the target position.
                while (pos < gameLength && (isSimilarB | isOpeningB | isSidestepB | removeEntropy | removeBookValue))
                {
                    if ((ply > pFilter.plySearch) & isSimilarB)
                        break;
                    ulong signature = rules.GetSignature();
                    if (pFilter.signature == signature)
                    {
                        isSimilarB = false;
                    }
                    int oldPos = reader.CurrentPosition;
                    int nextMove = f_bitbase.ReadCompressedMove(reader, assignSignature, rules.NumMoves, tree, GameDatabase.COMPRESSION_ALGORITHM_DYNAMIC7);
                    oldPos = reader.CurrentPosition - oldPos;
                    pos += oldPos;
                    // Each move played from a book position is recorded for the player tree. In
                    // tree-only mode the first out-of-book position ends the game.
                    if (hasSignature)
                    {
                        SignatureMovesFast m = new SignatureMovesFast
                        {
                            isHeroWhite = (heroColor == 0),
                            move = (byte)nextMove,
                            signature = signature
                        };
                        f_tempPlayerTree.Add(m);
                    }
                    else
                    {
                        if (justTree)
                            break;
                    }

                    // Book statistics come only from the player's own moves, and only while at
                    // least one of the three move analyses is still active.
                    if (!justTree && (isSidestepB | removeEntropy | removeBookValue) && (ply % 2 == heroColor))
                    {
                        if (hasSignature)
                        {
                            // The node's value is compared with the book parameters to decide
                            // which analyses stay active; a frequent node can switch back on flags
                            // turned off at a rarer one.
                            int moveCounter = tree.value;

                            // Find in tree.
                            if (moveCounter > parameters.maxValueToBeSidestep)
                            {
                                isSidestepB = true;
                            }
                            if (moveCounter > parameters.minRelevanceValue)
                            {
                                removeEntropy = true;
                            }

                            int nextGameCount = 0;

                            // Finds how many book games played the move actually chosen. Setting i
                            // to 1000 exits the loop, and the count stays 0 when the move is not
                            // among the saved moves.
                            for (ushort i = 0; i < tree.movesSaved; i++)
                            {
                                if (tree.moves[i].move == nextMove)
                                {
                                    nextGameCount = tree.moves[i].gamesCount;
                                    i = 1000;
                                }
                            }

                            // Counts the player's moves that the book knows at least once.
                            if (nextGameCount > 0 && removeBookValue)
                                localScore.totalBookMoves++;

                            // Positions reaching minRelevanceValue are recorded as branchings and
                            // may add to the theory score and the sidesteps.
                            if (moveCounter >= parameters.minRelevanceValue)
                            {
                                Branching newBranch = new Branching();
                                BranchingMove bm = new BranchingMove { move = nextMove, count = 1 };
                                newBranch.signature = signature;
                                newBranch.count = 1;
                                newBranch.moves.Add(bm);
                                f_tempBranchingList.Add(newBranch);

                                if (removeEntropy)
                                // Search for frequency of next move, calculate total prob for knowledge.
                                {
                                    // Adds the played move's share of games relative to the first
                                    // saved move. For example, 30 of 120 adds 0.25.
                                    localScore.totalScore += (double)nextGameCount / (double)tree.moves[0].gamesCount;
                                    localScore.numRelevantMoves++;
                                }

                                // Add to sidestep.
                                if (isSidestepB && nextGameCount <= (parameters.maxValueToBeSidestep) && nextGameCount < tree.moves[0].gamesCount * parameters.maxPercentageToBeingSideStep)
                                {
                                    // A sidestep is recorded when the played move is rare both in
                                    // absolute terms and against the first saved move. With 200
                                    // games for that move and a 0.05 ratio, fewer than 10 games
                                    // qualify. The outcome is recorded from the player's side.
                                    sidestep.position = rules.GetCurrentPosition();
                                    sidestep.signature = signature;
                                    sidestep.arrow = rules.GetMoveArrow(nextMove);
                                    sidestep.count = 1;
                                    sidestep.game = currentGame;

                                    int result = GameHeader.GetResult(header);
                                    if (result == 1)
                                    {
                                        sidestep.draws = 1;
                                    }
                                    else if (result == 0 && heroColor == 0 || result == 2 && heroColor == 1)
                                    {
                                        sidestep.wins = 1;
                                    }
                                    else
                                    {
                                        sidestep.loses = 1;
                                    }
                                    // Later sidesteps in the same game go into a new object rather
                                    // than overwriting this one.
                                    sidestep = new Sidestep();
                                    f_tempSidesteps.Add(sidestep);
                                }

                            }
                            else
                            {
                                // A rare node pauses sidestep and entropy tracking until a more
                                // frequent node switches them back on.
                                isSidestepB = false;
                                removeEntropy = false;
                            }
                        }
                        else
                        {
                            // Leaving the book on the player's own move ends all three analyses.
                            // Only removeBookValue is never switched on again.
                            isSidestepB = false;
                            removeBookValue = false;
                            removeEntropy = false;
                        }
                    }
                    else if (!(ply % 2 == heroColor) && removeEntropy)
                    {
                        // On the opponent's moves, the node's entropy (whole part) is collected;
                        // these values later give the game's entropy property.
                        f_entropyList.Add((int)tree.entropy);
                    }

                    // The position and the book cursor advance together; the following checks
                    // concern the position after this move.
                    rules.MakeMove(nextMove, 0);
                    signature = rules.GetSignature();
                    hasSignature = book.FindSignature(signature, tree);


                    // The book-exit flag is sticky: once set, no later book hit clears it.
                    if (!hasSignature)
                    {
                        assignSignature = true;
                    }


                    if (!justTree)
                    {
                        // The first position after a player move that is out of book, or at or
                        // below maxValueToBeOpening, marks where the opening ends. An opponent
                        // move into a frequent book position re-arms this, so one game can record
                        // several.
                        if (ply % 2 == heroColor)
                        {
                            // Find in tree.
                            if (isOpeningB && (!hasSignature || tree.value <= parameters.maxValueToBeOpening))
                            {
                                // Build new.

                                ssOpening.position = rules.GetCurrentPosition();
                                // Stores the position after the player's move, with the outcome
                                // from the player's side, as in the sidestep case above.
                                ssOpening.signature = signature;
                                ssOpening.count = 1;
                                ssOpening.game = currentGame;

                                int result = GameHeader.GetResult(header);
                                if (result == 1)
                                {
                                    ssOpening.draws = 1;
                                }
                                else if (result == 0 && heroColor == 0 || result == 2 && heroColor == 1)
                                {
                                    ssOpening.wins = 1;
                                }
                                else
                                {
                                    ssOpening.loses = 1;
                                }
                                // Disarms opening detection until an opponent move lands back in a
                                // frequent book position.
                                ssOpening = new Sidestep();
                                f_tempOpening.Add(ssOpening);
                                isOpeningB = false;
                            }
                        }
                        else
                        {
                            // Was not hero color, but is in book.
                            if (hasSignature && tree.value > parameters.maxValueToBeOpening)
                                isOpeningB = true;
                        }
                    }


                    // The ply advances after both the player and opponent branches have run, so
                    // parity always matches the move just played.
                    ply++;
                }

                // Accepted games contribute results; in tree-only mode they contribute only to the
                // player tree.
                if (!isSimilarB) // Similar game found.
                {
                    if (!justTree)
                    {
                        lock (gameData)
                        {
                            gameData.Add(currentGame);
                        }
                        // Copies filled entries (count > 0) from the worker's scratch lists into
                        // the shared list for the player's color.
                        for (int i = 0; i < f_tempSidesteps.Count; i++)
                        {
                            sidestep = f_tempSidesteps[i];
                            if (sidestep.count > 0)
                            {
                                if (heroColor == 0)
                                {
                                    lock(sidestepDataW)
                                    {
                                        sidestepDataW.Add(sidestep);
                                    }
                                }
                                else
                                {
                                    lock (sidestepDataB)
                                    {
                                        sidestepDataB.Add(sidestep);
                                    }

                                }
                            }
                        }

                        for (int i = 0; i < f_tempOpening.Count; i++)
                        {
                            ssOpening = f_tempOpening[i];
                            if (ssOpening.count > 0)
                            {
                                if (heroColor == 0)
                                {
                                    lock (openingsDataW)
                                    {
                                        openingsDataW.Add(ssOpening);
                                    }
                                }
                                else
                                {
                                    lock (openingsDataB)
                                    {
                                        openingsDataB.Add(ssOpening);
                                    }
                                }
                            }
                        }


                        #region Recompute_stats
                        // Per-game sums go into this worker's total; the shared totals are touched
                        // only once per worker, in localFinally.
                        perThreadScore.totalScore += localScore.totalScore;
                        perThreadScore.totalBookMoves += localScore.totalBookMoves;
                        perThreadScore.numRelevantMoves += localScore.numRelevantMoves;
                        perThreadScore.gamesCount++;

                        int res = GameHeader.GetResult(header);


                        // Wins are counted by color: result 0 for the player as white, result 2
                        // for the player as black.
                        if (heroColor == 0)
                        {
                            if (res == 1)
                            {
                                perThreadScore.whiteDraws++;
                            }
                            else if (res == 0)
                            {
                                perThreadScore.whiteWins++;
                            }
                            perThreadScore.whiteGames++;
                        }
                        else
                        {
                            if (res == 1)
                            {
                                perThreadScore.blackDraws++;
                            }
                            else if (res == 2)
                            {
                                perThreadScore.blackWins++;
                            }
                            perThreadScore.blackGames++;
                        }

                        // Games outside the tracked 128 years keep this default as their year
                        // column and are left out of the rating progress.
                        int yearDifference = currentYear;

                        // A game from five years before the current year goes into slot 5.
                        if (gameYear <= currentYear && gameYear > currentYear - 128)
                        {
                            yearDifference = currentYear - gameYear;
                            // Years, min/max ratings and maxYearIndex are shared by all workers,
                            // so they are updated under one lock.
                            lock (years)
                            {
                                years[yearDifference].gamesCount++;
                                years[yearDifference].rating += playerRating;
                                if (maxYearIndex < yearDifference)
                                    maxYearIndex = yearDifference;
                                if (playerRating > maxRating)
                                    maxRating = playerRating;
                                if (playerRating < minRating)
                                    minRating = playerRating;
                            }
                        }


                        // Maps the rating gap to columns 0 to 10. With a gap of 0 (player minus
                        // opponent), 2525 / 50 = 50 gives column 5; +100 gives column 3; -250
                        // gives column 10. Gaps from -275 to +274 land in range.
                        int ratingDifficulty = (5 - ((playerRating - opponentRating + 25 + 2500) / 50)) + 50;
                        // A game also needs at least one opponent-move entropy sample to get
                        // properties.
                        if (ratingDifficulty > -1 && ratingDifficulty < 11 && f_entropyList.Count > 0) // Valid rating.
                        {
                            GameProperties prop = new GameProperties();
                            if (res == 1)
                                prop.isDraw = true;
                            else if (heroColor == 0)
                            {
                                if (res == 0)
                                    prop.isWin = true;
                                else
                                    prop.isLose = true;
                            }
                            else
                            {
                                if (res == 0)
                                    prop.isLose = true;
                                else
                                    prop.isWin = true;
                            }
                            // After an ascending sort, the third smallest value is used, or the
                            // largest available when fewer than three exist. With two samples,
                            // index 1 is used.
                            f_entropyList.Sort();
                            // Third smallest entropy.
                            int entIndex = 2;
                            if (entIndex >= f_entropyList.Count)
                                entIndex = f_entropyList.Count - 1;
                            prop.entropy = f_entropyList[entIndex];
                            prop.id = currentGame;
                            prop.yearColumn = yearDifference;
                            prop.isWhite = isWhite;
                            prop.ratingColumn = ratingDifficulty;
                            lock (gamePropertyList)
                            {
                                gamePropertyList.Add(prop);
                            }
                        }
                        #endregion

                    }
                    // Merges this game's recorded book moves into the shared tree: a linear search
                    // for the node by signature, then for the move within it. Both are created
                    // when missing.
                    lock (playerTree)
                    {
                        for (int i = 0; i < f_tempPlayerTree.Count; i++)
                        {
                            SignatureMovesFast signatureMove = f_tempPlayerTree[i];
                            int index = -1;
                            SignatureMoves sig;
                            MoveCount moveCount;
                            for (int ind = 0; ind < playerTree.treeData.Count; ind++)
                            {
                                if (playerTree.treeData[ind].signature == signatureMove.signature)
                                {
                                    index = ind;
                                    break;
                                }
                            }
                            if (index == -1)
                            {
                                index = playerTree.treeData.Count;
                                sig = new SignatureMoves { signature = signatureMove.signature };
                                playerTree.treeData.Add(sig);
                            }
                            else
                            {
                                sig = playerTree.treeData[index];
                            }
                            int index2 = -1;
                            for (int ind = 0; ind < sig.moves.Count; ind++)
                            {
                                moveCount = sig.moves[ind];
                                if (sig.moves[ind].move == signatureMove.move)
                                {
                                    index2 = ind;
                                    break;
                                }
                            }
                            if (index2 == -1)
                            {
                                moveCount.move = signatureMove.move;
                                moveCount.blackCount = moveCount.whiteCount = 0;
                                index2 = sig.moves.Count;
                                sig.moves.Add(moveCount);
                            }
                            else
                            {
                                moveCount = sig.moves[index2];
                            }
                            // Per-color counts stop growing at 100.
                            if (signatureMove.isHeroWhite && moveCount.whiteCount < 100)
                            {
                                moveCount.whiteCount++;
                            }
                            else if (!signatureMove.isHeroWhite && moveCount.blackCount < 100)
                            {
                                moveCount.blackCount++;
                            }
                            // The changed entry is written back at its index so the count updates
                            // are kept.
                            sig.moves[index2] = moveCount;
                            // Stores this game's future index in gameIDs, which is the current
                            // count because the Add below has not run yet.
                            sig.games.Add((ushort)playerTree.gameIDs.Count);
                        }
                        playerTree.gameIDs.Add(currentGame);
                    }
                }
                // Returning the same state object makes it serve the worker's next game.
                return localInit;
            },
            localFinally: 
            (localInit) => 
            {
                // Each worker's totals are merged once, under a lock, when the worker finishes.
                lock(theoryScore)
                {
                    theoryScore.AddScore(localInit.f_perThreadScore);
                }
            });

            // Surprise data is built from the finished player tree, after every worker has merged
            // its moves.
            if (!justTree)
            {
                playerTree.GenerateSurpriseData(openingsBook, surpriseW, surpriseB, surpriseEntropyRatio, true, this);
            }

            // Each node's game list holds indices into gameIDs, so it is sorted by those games'
            // years through this lookup.
            int[] gameYears = new int[playerTree.gameIDs.Count];
            for (int i = 0; i < playerTree.gameIDs.Count; i++)
            {
                gameYears[i] = GameHeader.GetYear(this._headerData.GetUlong(playerTree.gameIDs[i]));
            }
            var treeComparer = new TreeComparer(gameYears);
            for (int i = 0; i < playerTree.treeData.Count; i++)
            {
                playerTree.treeData[i].games.Sort(treeComparer);
            }

            // Tree-only mode ends here, skipping the ordering, merging and rating progress.
            if (justTree)
            {
                return;
            }
            theoryScore.broadness = 0;

            // Without sorting, gameData stays in parallel completion order.
            if (pFilter.sort)
            {
                GameComparer comparer = new GameComparer(this, pFilter.player);
                gameData.Sort(comparer);
            }

            // Remove repetitions:
            var sideStepComparer = new SideStepComparer();
            var entropyComparer = new EntropyComparer();

            // For each color: group by signature and arrow, merge duplicates, sort by count, drop
            // small groups, then turn the game ids into row indices of gameData.
            for (int color = 0; color < 2; color++)
            {
                List<Sidestep> sidesteps = color == 0 ? sidestepDataW : sidestepDataB;
                List<Sidestep> openings = color == 0 ? openingsDataW : openingsDataB;
                sideStepComparer.compareByCount = false;
                sidesteps.Sort(sideStepComparer);
                for (int i = 0; i < sidesteps.Count; i++)
                {
                    // Adjacent entries with the same signature and arrow are merged into the
                    // earlier one. After RemoveAt, i-- makes the loop re-check the element that
                    // moved into slot i.
                    if (i > 0 && sidesteps[i - 1].signature == sidesteps[i].signature && sidesteps[i - 1].arrow == sidesteps[i].arrow)
                    {
                        sidesteps[i - 1].count += sidesteps[i].count;
                        sidesteps[i - 1].draws += sidesteps[i].draws;
                        sidesteps[i - 1].wins += sidesteps[i].wins;
                        sidesteps[i - 1].loses += sidesteps[i].loses;
                        sidesteps[i - 1].games.Add(sidesteps[i].game);
                        sidesteps.RemoveAt(i);
                        i--;
                    }
                    else
                    {
                        // The first entry of a group starts its games list, and merged duplicates
                        // add to it. Three entries from games 4, 9 and 12 become one entry with
                        // count 3 and games [4, 9, 12].
                        sidesteps[i].games = new List<int>() { sidesteps[i].game };
                    }

                }
                sideStepComparer.compareByCount = true;
                sidesteps.Sort(sideStepComparer);
                for (int i = 0; i < sidesteps.Count; i++)
                {
                    if (sidesteps[i].count < parameters.minSidestepsCountToShow)
                    {
                        // Removing at i-- keeps the index on the element that moved into slot i.
                        sidesteps.RemoveAt(i--);
                    }
                    else
                    {
                        for (int j = 0; j < sidesteps[i].games.Count; j++)
                        {
                            // Every sidestep comes from an accepted game, so each id is present in
                            // gameData and maps to its row there.
                            sidesteps[i].games[j] = gameData.IndexOf(sidesteps[i].games[j]);
                        }
                        sidesteps[i].games.Sort();
                    }
                }

                sideStepComparer.compareByCount = false;
                openings.Sort(sideStepComparer);
                for (int i = 0; i < openings.Count; i++)
                {
                    // Openings are merged by signature alone; the arrow is not part of the key.
                    if (i > 0 && openings[i - 1].signature == openings[i].signature)
                    {
                        openings[i - 1].count += openings[i].count;
                        openings[i - 1].draws += openings[i].draws;
                        openings[i - 1].wins += openings[i].wins;
                        openings[i - 1].loses += openings[i].loses;
                        openings[i - 1].games.Add(openings[i].game);
                        openings.RemoveAt(i);
                        i--;
                    }
                    else
                    {
                        openings[i].games = new List<int>() { openings[i].game };
                    }

                }
                sideStepComparer.compareByCount = true;
                openings.Sort(sideStepComparer);
                for (int i = 0; i < openings.Count; i++)
                {
                    if (openings[i].count < parameters.minOpeningCountToShow)
                    {
                        openings.RemoveAt(i--);
                    }
                    else
                    {
                        for (int j = 0; j < openings[i].games.Count; j++)
                        {
                            openings[i].games[j] = gameData.IndexOf(openings[i].games[j]);
                        }
                        openings[i].games.Sort();
                    }
                }
            }

            // Iterating from the oldest slot and inserting at the front leaves list index i
            // holding the year i years back. Empty years get (0, 0).
            ratingProgress.years.Clear();
            for (int i = maxYearIndex; i > -1; i--)
            {
                if (years[i].gamesCount > 0)
                {
                    // The year's average is integer division of the summed ratings by the game
                    // count.
                    ratingProgress.years.Insert(0, new ChessYear(years[i].rating / years[i].gamesCount, years[i].gamesCount));
                }
                else
                {
                    ratingProgress.years.Insert(0, new ChessYear(0, 0));
                }
            }
            ratingProgress.minRating = minRating;
            ratingProgress.maxRating = maxRating;
            // Empty years, with rating 0, take part in this scan, so any gap year pulls
            // minApproximation and minCount down to 0.
            ratingProgress.minApproximation = 4000;
            ratingProgress.maxApproximation = 0;
            ratingProgress.minCount = 10000;
            ratingProgress.maxCount = 0;
            for (int i = 0; i < ratingProgress.years.Count; i++)
            {
                if (ratingProgress.minApproximation > ratingProgress.years[i].rating)
                    ratingProgress.minApproximation = ratingProgress.years[i].rating;
                if (ratingProgress.maxApproximation < ratingProgress.years[i].rating)
                    ratingProgress.maxApproximation = ratingProgress.years[i].rating;
                if (ratingProgress.minCount > ratingProgress.years[i].gamesCount)
                    ratingProgress.minCount = ratingProgress.years[i].gamesCount;
                if (ratingProgress.maxCount < ratingProgress.years[i].gamesCount)
                    ratingProgress.maxCount = ratingProgress.years[i].gamesCount;
            }
            // Game properties are ordered by the entropy comparer before returning.
            gamePropertyList.Sort(entropyComparer);
        }

        public ulong GetHeaderData(int gameID)
        {
            return _headerData.GetUlong(gameID);
        }

        /// <summary>
        /// Valid only after a masterbase load, since _specialData is assigned only then.
        /// </summary>
        public uint GetSpecialData(int record)
        {
            return _specialData.GetUint(record);
        }
        /// <summary>
        /// Flat index read at load time. Each game owns a run of consecutive entries whose length
        /// is the low byte of its special data.
        /// </summary>
        private int[] searchData;
        public const byte MAX_MOVES_PER_GAME = 250;
        /// <summary>
        /// Walks every game in order, keeping running offsets into searchData and into the
        /// bitstream. processGame receives the game index, first bit and resolution once per
        /// matching entry, so a game with several matches is passed several times. The tasks are
        /// collected, not awaited.
        /// </summary>
        public List<Task<T>> SearchMasterGamesAsync<T>(int signatureIndex, Func<int, int, int, Task<T>> processGame)
        {
            List<Task<T>> resultList = new List<Task<T>>();
            int dataReferencePosition = 0;
            int movesCount;
            int totalBits = 0;
            for (int i = 0; i < this._numGames; i++)
            {
                // Game 0 with 3 entries and game 1 with 5 put game 1's entries at indices 3 to 7.
                movesCount = (int)_specialData.GetUint(i) & 0xFF;
                int resolution = GameHeader.GetTotalResolution(_headerData.GetUlong(i));
                for (int j = 0; j < movesCount; j++)
                {
                    if (signatureIndex == searchData[dataReferencePosition + j])
                    {
                        resultList.Add(processGame(i, totalBits, resolution));
                    }
                }
                dataReferencePosition += movesCount;
                totalBits += resolution;
            }
            return resultList;
        }

        public void Free()
        {
            _whiteRatings.Free();
            _blackRatings.Free();
            _headerData.Free();
            _bitbase.Free();
            // The null check covers databases that were not loaded as masterbases.
            _specialData?.Free();
        }

        /// <summary>
        /// Replays a game until the position after a move is missing from the book or its node
        /// value drops below leavingBookValue. It then returns the position and pieces before that
        /// move, the move and its arrow. If the game ends in book, the last move is described; if
        /// it has no bits, the start position with move and arrow -1 is returned.
        /// </summary>
        public void GetPositionLeavingBook(IFastGameWithResolution gameInfo, int compressionAlgorithm, IBitTree book, int leavingBookValue, out Internal.ChessPosition position, out int[] pieces, out int movePlayed, out int moveArrow)
        {
            Internal.IRules rules = new Internal.DefaultRules.Rules();
            rules.NewGame(0);
            int firstBit = gameInfo.FirstBit;
            int resolution = gameInfo.Resolution;
            MarshalBitReader reader = this._bitbase.InstantiateBitReader(firstBit);
            ChessTree ct = new ChessTree();
            if (compressionAlgorithm != GameDatabase.COMPRESSION_ALGORITHM_NOPATTERNS)
                book.FindSignature(NEW_GAME_SIGNATURE, ct);

            position = ChessPosition.NewGamePosition();
            moveArrow = -1;
            movePlayed = -1;
            pieces = rules.GetChessBoard();
            while (reader.CurrentPosition - firstBit < resolution)
            {
                position = rules.GetCurrentPosition();
                // The book-exit flag is always false here, unlike the sticky flag in GetFastGame.
                movePlayed = this._bitbase.ReadCompressedMove(reader, false, rules.NumMoves, ct, compressionAlgorithm);
                moveArrow = rules.GetMoveArrow(movePlayed);
                pieces = rules.GetChessBoard();
                rules.MakeMove(movePlayed, 0);
                if (!book.FindSignature(rules.GetSignature(), ct) || ct.value < leavingBookValue)
                {
                    return;
                }
            }
        }

        #endregion





    }
}
