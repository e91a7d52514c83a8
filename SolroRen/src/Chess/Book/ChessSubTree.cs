/*
 * A plain value type holding per-move book data: game and result counts, record index, move ID,
 * repertoire figures, move color and the move byte.
 */
namespace SolroRen.Chess.Book
{
	public struct ChessSubTree
	{
        public int gamesCount;
        public int winsCount;
        public int drawsCount;
        public int recordIndex;
        public int originalMoveID;
        public float repertoireValue;
        public float repertoireProbability;
        public float repertoireRatioToMainLine;

        public int moveColor;
        public byte move;
    }
}
