/*
 * Wraps one ArrowList as the board's arrow set, fixed at construction. The shared NoArrows
 * instance comes from the private constructor and holds ArrowList.EmptyList.
 */
using SolroRen.Graphics.Arrows;

namespace SolroRen.Graphics.Board.Implementations
{
    public class BoardArrows : IBoardArrows
    {
        private BoardArrows()
        {
            Arrows = ArrowList.EmptyList;
        }
        
        public BoardArrows(ArrowList arrowList)
        {
            Arrows = arrowList;
        }

        public ArrowList Arrows { get; }

        public static BoardArrows NoArrows = new BoardArrows();
    }
}
