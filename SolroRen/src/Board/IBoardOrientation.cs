/*
 * Reports whether the board is shown from White's side.
 */
namespace SolroRen.Board
{
    public interface IBoardOrientation
    {
        bool LookingOnWhite { get; }
    }
}
