/*
 * Board part that exposes its nibbler arrows as an ArrowList.
 */
using SolroRen.Graphics.Arrows;

namespace SolroRen.Graphics.Board
{
    public interface IBoardNibblers
    {
        ArrowList Nibblers { get; }
    }
}
