/*
 * Reads an opening book held as one packed bit stream plus per-position side arrays, all loaded by
 * LoadBook in a fixed order. A position's 64-bit signature is found by binary search in the sorted
 * signature array. Its index then selects the starting bit of its entry, its four-bit entropy
 * nibble, its stored position and its first move record. FindSignature moves the shared read
 * cursor _currentBitBook to that bit, and GetEntry decodes the entry into a ChessTree through
 * GetValueBook, which advances the cursor, so these calls must not interleave on one instance.
 * GetBookInfoString turns a decoded entry into text, optionally naming a player from a masters
 * base.
 */
using System;
using SolroRen.Util;
using SolroRen.Chess.Book;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Database;
using Unity;

namespace SolroRen.Chess.Book
{
    /// <summary>
    /// Immutable name, year and type triple; a year of 0 becomes an empty Year string rather than
    /// "0".
    /// </summary>
    public class BiggestUse
    {
        public BiggestUse(string name, int year, int type)
        {
            Name = name;
            if (year == 0)
            {
                Year = "";
            }
            else
            {
                Year = year.ToString();
            }
            Type = type;
        }
        public string Name {
            get;
        }
        public string Year {
            get;
        }
        public int Type {
            get;
        }
    }


    public class Bittree : IBitTree
    {
        public const int DEFAULT_ENTRY_COUNT = 347379;
        public const int DEFAULT_RECORDS_COUNT = 510371;

        // For header dependent data
        private int _entryCount;
        private int _recordsCount;
        /// <summary>
        /// Length of the packed stream in bits, as read from the header.
        /// </summary>
        private int _bitCountBook;
        /// <summary>
        /// Bit offset of the next read in _bookData; FindSignature sets it and every GetValueBook
        /// call advances it.
        /// </summary>
        private int _currentBitBook;
        private MarshalArray _bookPositions;
        /// <summary>
        /// Two four-bit entropy values per byte, indexed by signature index.
        /// </summary>
        private MarshalArray _positionsEntropy;
        private MarshalArray _signatures;
        /// <summary>
        /// Bit offset in _bookData at which each entry starts.
        /// </summary>
        private MarshalArray _startingBitForSignatureIndex;
        private MarshalArray _recordEntropy;
        // Flatten into int[]
        private MarshalArray _firstMoveRecord;
        private byte[] _bookData;

        // Copy constructor
        public Bittree(IBitTree book)
        {
            // The argument has to be a Bittree. Every loaded field is taken over, but
            // _currentBitBook is not, so the new instance keeps its own cursor, starting at bit 0.
            Bittree b = (book as Bittree);

            _entryCount = b._entryCount;
            _recordsCount = b._recordsCount;
            _bitCountBook = b._bitCountBook;
            _bookPositions = b._bookPositions;
            _signatures = b._signatures;
            _startingBitForSignatureIndex = b._startingBitForSignatureIndex;
            _positionsEntropy = b._positionsEntropy;
            _bookData = b._bookData;
            _firstMoveRecord = b._firstMoveRecord;
            _recordEntropy = b._recordEntropy;
        }

        public Bittree()
        { }

        public ChessPosition GetPositionFromSignature(ulong signature)
        {
            ChessTree tree = new ChessTree();
            // A signature missing from the book gives an empty position.
            if (!FindSignature(signature, tree))
                return new ChessPosition();
            // FindSignature has also decoded the entry into the throwaway tree and moved the
            // cursor; only the index is used here.
            return _bookPositions.GetPosition(tree.signatureIndex);
        }

        /// <summary>
        /// Reads bitsUsed bits at the cursor, least significant first: it loads four bytes from the
        /// cursor's byte, masks bits shifts to shifts + bitsUsed - 1 and shifts them down. Example:
        /// cursor 13 and bitsUsed 3 read from byte 1, shifts = 5, mask 0xE0, giving bits 5 to 7 of
        /// that byte. Because one 32-bit word is read, shifts + bitsUsed must stay within 32.
        /// </summary>
        public int GetValueBook(int bitsUsed)
        {
            // Zero bits read nothing and leave the cursor where it is, so a stored width of 0 in
            // GetEntry yields a value of 0.
            if (bitsUsed == 0) {
                return 0;
            }
            uint value = BitConverter.ToUInt32(_bookData, _currentBitBook / 8);
            uint mask = 0;

            int shifts = _currentBitBook % 8;
            for (int i = 0; i < bitsUsed; i++) {
                mask |= (uint)1 << (i + shifts);
            }

            mask = (value & mask) >> shifts;
            _currentBitBook += bitsUsed;
            return (int)mask;
        }

        /// <summary>
        /// Decodes one entry from the cursor: a 5-bit width and then the position's game total at
        /// that width, a 4-bit move count minus one, and a 3-bit move-index width minus one. Each
        /// move then holds its index, followed by a 5-bit width shared by its game, win and draw
        /// counts. Returns the number of bits consumed.
        /// </summary>
        public int GetEntry(ChessTree tree)
        {
            int totalBits = _currentBitBook;
            int valueBits = GetValueBook(5);
            tree.value = GetValueBook(valueBits);
            // Up to 16 moves fits ChessTree.MAX_MOVES_PER_TREE.
            tree.movesSaved = (ushort)(GetValueBook(4) + 1);
            // numBits ranges from 1 to 8, so every move index fits the byte cast below.
            int numBits = GetValueBook(3) + 1;
            tree.resolution = (ushort)numBits;

            for (int i = 0; i < tree.movesSaved; i++) {
                tree.moves[i].move = (byte) GetValueBook(numBits);

                int numBitsMovesCount = GetValueBook(5);
                tree.moves[i].gamesCount = GetValueBook(numBitsMovesCount);
                tree.moves[i].winsCount = GetValueBook(numBitsMovesCount);
                tree.moves[i].drawsCount = GetValueBook(numBitsMovesCount);
                // Records each move's place in the stored order.
                tree.moves[i].originalMoveID = i;
            }  
            return _currentBitBook - totalBits;
        }

        /// <summary>
        /// Reads three header ints, then the bit stream rounded up to whole bytes, then the side
        /// arrays in the order the file holds them. The sizes are per-entry byte widths: 4 for
        /// ints, 8 for signatures and 26 per position. Record entropy is the exception, at one byte
        /// per record.
        /// </summary>
        public void LoadBook(FastReader reader)
        {
            _entryCount = reader.ReadInt32();
            _recordsCount = reader.ReadInt32();
            _bitCountBook = reader.ReadInt32();
            // Rounds up to whole bytes: 17 bits need 3 bytes.
            int bytesForBitCount = _bitCountBook / 8;
            if (_bitCountBook % 8 > 0) {
                bytesForBitCount++;
            }

            // The 9 spare bytes past the data let GetValueBook read four bytes at the last data
            // byte without running off the array.
            _bookData = new byte[bytesForBitCount + 9];
            reader.ReadBytes(_bookData, bytesForBitCount);
            _firstMoveRecord = new MarshalArray();
            _firstMoveRecord.Init(reader, 4 * _entryCount);
            _signatures = new MarshalArray();
            _signatures.Init(reader, 8 * _entryCount);
            _startingBitForSignatureIndex = new MarshalArray();
            _startingBitForSignatureIndex.Init(reader, 4 * _entryCount);
            // Half a byte per entry, rounded up: 5 entries take 3 bytes.
            int entropyBytes = _entryCount / 2 + _entryCount % 2;
            _positionsEntropy = new MarshalArray();
            _positionsEntropy.Init(reader, entropyBytes);
            _bookPositions = new MarshalArray();
            _bookPositions.Init(reader, 26 * _entryCount);
            _recordEntropy = new MarshalArray();
            _recordEntropy.Init(reader, _recordsCount);
        }

        /// <summary>
        /// Builds the text for the current position of rules, or returns null when the position is
        /// not in the book. The text starts with the total game count, followed by up to five
        /// stored moves. Each move shows its share of games, the move, and its win, draw and loss
        /// percentages. When a masters base is given, it also shows the surname, a "(c)" mark for
        /// correspondence games, and the year of a game linked to that move.
        /// </summary>
        public string GetBookInfoString(IRules rules, ChessTree tree, IMasterBase mastersBase, bool algebraicDataAlreadyCalculated)
        {
            // Move strings need algebraic data, so it is enumerated here unless the caller already
            // did.
            if (!algebraicDataAlreadyCalculated) {
                rules.EnumerateMoves((int)AlreadyCalculatedData.Algebraic);
            }
            if (!FindSignature(rules.GetSignature(), tree)) {
                return null;
            }
            string s = tree.value + "\n";
            int maxMoves = tree.movesSaved;
            if (tree.movesSaved > 5) {
                maxMoves = 5;
            }
            for (int i = 0; i < maxMoves; i++) {
                s += "\n";
                // Share of all games at this position, in percent. A value of 0
                // would throw.
                int sharePercent = (tree.moves[i].gamesCount * 100 / tree.value);
                int winPercent = tree.moves[i].winsCount * 100 / tree.moves[i].gamesCount;
                int drawPercent = tree.moves[i].drawsCount * 100 / tree.moves[i].gamesCount;
                // Loss is what is left after integer division, so the three always sum to 100: 3
                // games with 1 win and 1 draw give 33, 33 and 34.
                int lossPercent = 100 - winPercent - (tree.moves[i].drawsCount * 100 / tree.moves[i].gamesCount);

                // The moves of one entry sit in consecutive records from its first move record, so
                // move i maps to record first + i.
                int linkID = _firstMoveRecord.GetInt(tree.signatureIndex) + i;
                // The game number is the special data shifted right by 8; 16777215, the largest
                // value that shift can give, also stands for "no game" when no masters base is
                // given.
                uint gameID = (mastersBase == null ? 16777215u : mastersBase.GetSpecialData(linkID) >> 8);
                uint playerID = uint.MaxValue;
                int year = 0;
                string playerName = "";
                int type = 1;

                if (gameID < 16777215u) {
                    ulong gameHeader = mastersBase.GetHeaderData((int)gameID);

                    // The named player is the one to move at this position.
                    if (rules.SideToMove == (int)eColor.White) {
                        playerID = (uint)GameHeader.GetWhite(gameHeader);
                    } else {
                        playerID = (uint)GameHeader.GetBlack(gameHeader);
                    }
                    year = GameHeader.GetYear(gameHeader);
                    playerName = DatabaseNamesUtil.GetSurname(mastersBase.GetPlayerName((int)playerID));
                    type = GameHeader.GetType(gameHeader);
                }
                string s2 = string.Format("{0} % {1} {2} {3} {4}", sharePercent, rules.GetMoveString(tree.moves[i].move), winPercent, drawPercent, lossPercent);
                if (playerName.Length > 0) {
                    s2 += " " + playerName + (type == (int)GameType.CORRESPONDECE ? "(c) " : " ") + year;
                }
                s += s2;
            }
            return s;
        }

        /// <summary>
        /// On a hit, fills tree with the index, signature, entropy and decoded entry and returns
        /// true. On a miss it sets signatureIndex to -1 and movesSaved to 0 and returns false.
        /// </summary>
        public bool FindSignature(ulong signature, ChessTree tree)
        {
            int i = GetSignatureIndex(signature);
            tree.signatureIndex = i;
            if (tree.signatureIndex == -1) {
                tree.movesSaved = 0;
                return false;
            }
            _currentBitBook = _startingBitForSignatureIndex.GetInt(i);
            tree.signature = signature;
            // Entry i's entropy is the low nibble of byte i/2 for even i and the high nibble for
            // odd i, scaled by 5 to 0..75; i = 3 reads byte 1 shifted right by 4.
            tree.entropy = (byte) ((_positionsEntropy.GetByte(i / 2) >> (4 * (i % 2)) & 15) *5);
            GetEntry(tree);
            return true;
        }

        /// <summary>
        /// Binary search over the ascending signature array using the upper midpoint, so that left
        /// = nextI still moves forward; it stops when the probed index repeats. Example with 4
        /// entries: the first probe is 2, and if the signature is larger, left becomes 2 and the
        /// next probe is (2 + 3 + 1) / 2 = 3.
        /// </summary>
        public int GetSignatureIndex(ulong signature)
        {
            int left = 0, right = _entryCount - 1, nextI = -1, resultI;
            do {
                resultI = nextI;
                nextI = (left + right + 1) / 2;
                ulong nextSignature = _signatures.GetUlong(nextI);
                if (signature > nextSignature) {
                    left = nextI;
                } else if (signature < nextSignature) {
                    right = nextI - 1;
                } else {
                    return nextI;
                }
            } while (resultI != nextI);
            // not found
            return -1;
        }

        public int GetEntryCount()
        {
            return _entryCount;
        }

        public int GetRecordsCount()
        {
            return _recordsCount;
        }

        /// <summary>
        /// Record number of the entry's first move; its other moves follow in consecutive records.
        /// </summary>
        public int GetFirstMoveRecord(int signatureIndex)
        {
            return _firstMoveRecord.GetInt(signatureIndex);
        }

        public ChessPosition GetPosition(int signatureIndex)
        {
            return _bookPositions.GetPosition(signatureIndex);
        }

        public ulong GetSignatureFromIndex(int signatureIndex)
        {
            return _signatures.GetUlong(signatureIndex);
        }

        public byte GetRecordEntropy(int record)
        {
            return _recordEntropy.GetByte(record);
        }
    }
}
