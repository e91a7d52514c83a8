/*
 * Returns the int piece value at a given square index.
 */
namespace SolroRen.Graphics.Board
{
    public interface IBoardPieces
    {
        int GetPiece(int squareIndex);
    }
}
