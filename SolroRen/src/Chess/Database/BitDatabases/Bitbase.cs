/*
 * Holds a bit stream loaded from a reader and decodes moves from it through bit readers positioned
 * by the caller. ReadCompressedMove picks one of several move encodings and reads the move with
 * the widths BitResolutions gives for a number of choices. BitResolutions maps a count of choices
 * to the bits needed to index them and to the matching all-ones mask.
 */
using SolroRen.Misc;
using SolroRen.Util;
using SolroRen.Chess.Book;
using SolroRen.Chess.Internal;

namespace SolroRen.Chess.Database.BitDatabases
{
    public class Bitbase : IFreeResources
    {
        private readonly MarshalArray _bitArray;
        public int BitLength {
            get;
        }
        public int ByteLength {
            get;
        }

        public MarshalBitReader InstantiateBitReader(int currentPosition)
        {
            return new MarshalBitReader(_bitArray, currentPosition);
        }

        /// <summary>
        /// Reads the bit length first and sizes the byte array from it.
        /// </summary>
        public Bitbase(FastReader reader)
        {
            _bitArray = new MarshalArray();
            BitLength = reader.ReadInt32();
            ByteLength = BitUtils.BytesFromBits(BitLength);
            _bitArray.Init(reader, ByteLength, 9); 
        }

        // Copy Constructor
        public Bitbase(Bitbase b)
        {
            // Takes over the other instance's array and lengths.
            _bitArray = b._bitArray;
            BitLength = b.BitLength;
            ByteLength = b.ByteLength;
        }

        /// <summary>
        /// Once play has left the book, a move is a plain index over numMoves choices. Otherwise
        /// the encoding is binary (a plain index), flag, hotsCoding, or full, which picks flag or
        /// hotsCoding from the tree's game counts. Unknown algorithms yield 0.
        /// </summary>
        public int ReadCompressedMove(MarshalBitReader bitReader, bool leftBook, int numMoves, ChessTree tree, int compressionAlgorithm)
        {
            int move;
            const int binary = 1;
            const int flag = 0;
            const int hotsCoding = 2;
            const int full = 3;

            if (leftBook) {
                move = GetValue(bitReader, BitResolutions.BitsFromResolution(numMoves));
                return move;
            }

            if (compressionAlgorithm == full)
            {
                // Flag coding is chosen when the second move has more than a seventh of the first
                // move's games: 100 and 20 games give 140 > 100, so flag; 100 and 10 give 70, so
                // hotsCoding.
                if (tree.movesSaved > 1 && tree.moves[1].gamesCount * 7 > tree.moves[0].gamesCount)
                {
                    compressionAlgorithm = flag;
                }
                else
                {
                    compressionAlgorithm = hotsCoding;
                }
            }

            switch (compressionAlgorithm) {
                case binary:
                    move = GetValue(bitReader, BitResolutions.BitsFromResolution(numMoves));
                    break;
                case flag:
                    // Two bits: 0 to 2 pick one of the tree's first three moves, and 3 escapes to
                    // a full index.
                    move = GetValue(bitReader, 2);
                    if (move == 3) {
                        move = GetValue(bitReader, BitResolutions.BitsFromResolution(numMoves));
                    } else {
                        move = tree.moves[move].move;
                    }
                    break;
                case hotsCoding:
                    // One bit: 1 means the tree's first move, and 0 is followed by a full index.
                    move = GetValue(bitReader, 1);
                    if (move == 1) {
                        move = tree.moves[0].move;
                    } else {
                        move = GetValue(bitReader, BitResolutions.BitsFromResolution(numMoves));
                    }
                    break;
                default:
                    return 0;
            }

            return move;
        }

        public int GetValue(MarshalBitReader bitReader, int bitsUsed)
        {
            return bitReader.ReadValue(bitsUsed);
        }

        public void Free()
        {
            _bitArray.Free();
        }
    }

    public class BitResolutions
    {
        /// <summary>
        /// Bits needed for resolution choices, at least 1 and at most 22, so 1000 needs 10; from
        /// 4194305 upward it returns 0.
        /// </summary>
        public static int BitsFromResolutionBook(int resolution)
        {
            if (resolution < 3) {
                return 1;
            } if (resolution < 5) {
                return 2;
            } if (resolution < 9) {
                return 3;
            } if (resolution < 17) {
                return 4;
            } if (resolution < 33) {
                return 5;
            } if (resolution < 65) {
                return 6;
            } if (resolution < 129) {
                return 7;
            } if (resolution < 257) {
                return 8;
            } if (resolution < 513) {
                return 9;
            } if (resolution < 1025) {
                return 10;
            } if (resolution < 2049) {
                return 11;
            } if (resolution < 4097) {
                return 12;
            } if (resolution < 8193) {
                return 13;
            } if (resolution < 16385) {
                return 14;
            } if (resolution < 32769) {
                return 15;
            } if (resolution < 65537) {
                return 16;
            } if (resolution < 131073) {
                return 17;
            } if (resolution < 262145) {
                return 18;
            } if (resolution < 524289) {
                return 19;
            } if (resolution < 1048577) {
                return 20;
            } if (resolution < 2097153) {
                return 21;
            } if (resolution < 4194305) {
                return 22;
            }

            return 0;
        }
        /// <summary>
        /// Bits needed to index resolution choices: 0 for at most one choice, 5 for 20 and 8 for up
        /// to 256; above 256 it returns 0 again.
        /// </summary>
        public static int BitsFromResolution(int resolution)
        {

            if (resolution < 2) {
                return 0;
            }
            if (resolution < 3) {
                return 1;
            }
            if (resolution < 5) {
                return 2;
            }
            if (resolution < 9) {
                return 3;
            }
            if (resolution < 17) {
                return 4;
            }
            if (resolution < 33) {
                return 5;
            } if (resolution < 65) {
                return 6;
            } if (resolution < 129) {
                return 7;
            } if (resolution < 257) {
                return 8;
            }

            return 0;
        }
        /// <summary>
        /// All-ones mask of the width BitsFromResolution gives for the same count, such as 31 for
        /// 20 moves; 0 for one move or for more than 256.
        /// </summary>
        public static int MaxValueFromNumMoves(int numMoves)
        {
            if (numMoves < 2) {
                return 0;
            }
            if (numMoves < 3) {
                return 1;
            }

            if (numMoves < 5) {
                return 3;
            }

            if (numMoves < 9) {
                return 7;
            }

            if (numMoves < 17) {
                return 15;
            }

            if (numMoves < 33) {
                return 31;
            }

            if (numMoves < 65) {
                return 63;
            }

            if (numMoves < 129) {
                return 127;
            }

            if (numMoves < 257) {
                return 255;
            }

            return 0;
        }
    }
}
