/*
 * Receives a click on a board square given by its index.
 */
namespace SolroRen.Graphics
{
    public interface IBoardProvider
    {
        void SquareClick(int index);
    }
}
