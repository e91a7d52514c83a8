/*
 * Lets a board view pass a click on a square, given by index, to move-making logic.
 */
using System.Threading.Tasks;

namespace SolroRen.Board
{
    public interface IBoardInput
    {
        Task<object> SquareClick(int squareIndex);
    }
}
