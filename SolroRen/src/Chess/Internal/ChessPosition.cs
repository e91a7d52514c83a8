using System.IO;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Chess.Internal.RulesCommons;
using SolroRen.Util;

namespace SolroRen.Chess.Internal
{
    /// <summary>
    /// A position in 26 bytes. bitBoard marks the occupied squares; their piece codes follow as
    /// 4-bit nibbles in ascending square order, the first 16 in pieces0 and the rest in pieces1.
    /// extra holds castling in the high nibble and the en passant file in the low one (0x0F for
    /// none).
    /// </summary>
    public struct ChessPosition
    {
        public ulong bitBoard;
        public byte extra;
        public byte sideToMove;
        public ulong pieces0;
        public ulong pieces1;

        /// <summary>
        /// k is the ordinal of the occupied square, 0..31.
        /// </summary>
        public int GetPiece(int k)
        {
            return (int)((k < 16 ? pieces0 : pieces1) >> 4 * (k % 16) & 0x0F);
        }

        public void SetPiece(int k, int code)
        {
            var shift = 4 * (k % 16);
            var mask = ~(0x0FUL << shift);
            var value = (ulong)(code & 0x0F) << shift;
            if (k < 16)
                pieces0 = pieces0 & mask | value;
            else
                pieces1 = pieces1 & mask | value;
        }

        public static ChessPosition NewGamePosition()
        {
            var rules = new Rules();
            rules.NewGame(Constants.DoNotEnumerateAlgebraicMoves);
            return rules.GetCurrentPosition();
        }

        public static bool SamePositions(ChessPosition a, ChessPosition b)
        {
            return a.bitBoard == b.bitBoard && a.extra == b.extra && a.sideToMove == b.sideToMove &&
                   a.pieces0 == b.pieces0 && a.pieces1 == b.pieces1;
        }

        /// <summary>
        /// The layout MarshalArray reads: bitBoard, extra, sideToMove, pieces0, pieces1.
        /// </summary>
        public void Write(BinaryWriter writer)
        {
            writer.Write(bitBoard);
            writer.Write(extra);
            writer.Write(sideToMove);
            writer.Write(pieces0);
            writer.Write(pieces1);
        }

        /// <summary>
        /// Reads what Write writes.
        /// </summary>
        public void Read(FastReader reader)
        {
            bitBoard = reader.ReadUInt64();
            extra = reader.ReadByte();
            sideToMove = reader.ReadByte();
            pieces0 = reader.ReadUInt64();
            pieces1 = reader.ReadUInt64();
        }
    }
}
