/*
 * Pairs a short move with White and Black short counts, each capped at 32767.
 */
namespace SolroRen.Chess.Database
{
    public struct MoveCount
    {
        public short move;
        public short whiteCount;
        public short blackCount;
    }
}
