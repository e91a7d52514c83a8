/*
 * Holds one decoded book entry: the position's signature and index, total games, entropy and up to
 * 16 moves with their counts, with lookups by move or by stored order.
 */
namespace SolroRen.Chess.Book
{
    class BranchingMove
    {
        public int move;
        public int count;
    }
    public class ChessTree
    {
        public const int MAX_MOVES_PER_TREE = 16;
        public ulong signature;
        public float totalRepertoireValue;
        public int value;
        public int signatureIndex;
        public ushort movesSaved;
        public ushort resolution;
        public byte entropy;
        public ChessSubTree[] moves = new ChessSubTree[MAX_MOVES_PER_TREE];

        public int GetIndexFromOriginalMoveIndex(int originalMoveIndex)
        {
            // Searches without a bound, so the requested ID must be present among the moves.
            for (int i = 0;; i++) {
                if (moves[i].originalMoveID == originalMoveIndex) {
                    return i;
                }
            }
        }

        /// <summary>
        /// Returns -1 when the move is not among the first movesSaved moves.
        /// </summary>
        public int GetMoveIndex(int move)
        {
            for (int i = 0; i < movesSaved; i++) {
                if (moves[i].move == move) {
                    return i;
                }
            }
            return -1;
        }
    }
}
