/*
 * Wraps one ArrowList of nibbler codes that cannot be replaced after construction. The shared
 * NoNibblers instance is built through the private constructor, so it holds ArrowList.EmptyList.
 */
using SolroRen.Graphics.Arrows;

namespace SolroRen.Graphics.Board.Implementations
{
    public class BoardNibblers : IBoardNibblers
    {
        private BoardNibblers()
        {
            Nibblers = ArrowList.EmptyList;
        }

        public BoardNibblers(ArrowList arrowList)
        {
            Nibblers = arrowList;
        }

        public ArrowList Nibblers { get; }

        public static BoardNibblers NoNibblers = new BoardNibblers();
    }
}
