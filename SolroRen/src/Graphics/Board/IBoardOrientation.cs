/*
 * Reports the board orientation as a single LookingOnWhite flag.
 */
namespace SolroRen.Graphics.Board
{
    public interface IBoardOrientation
    {
        bool LookingOnWhite { get; }
    }
}
