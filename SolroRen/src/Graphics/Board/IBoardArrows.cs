/*
 * Board part that exposes its arrows as an ArrowList.
 */
using SolroRen.Graphics.Arrows;

namespace SolroRen.Graphics.Board
{
    public interface IBoardArrows
    {
        ArrowList Arrows { get; }
    }
}
