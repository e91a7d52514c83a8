/*
 * Declares an asynchronous action that shares an image of the board.
 */
using SolroRen.Chess.Moves;
using SolroRen.Chess.Internal;
using System.Threading.Tasks;

namespace SolroRen.Board
{
    public interface IBoardSharing
    {
        Task ShareBoardImage();
    }
}
