using SolroRen.Util;

namespace SolroRen.Chess.Internal
{
    public partial struct ChessPosition
    {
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
