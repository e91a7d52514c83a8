/*
 * Mirrors a 0..63 square index when not looking on white. For example, 10 becomes 63 - 10 = 53,
 * while white orientation leaves it unchanged.
 */
using SolroRen.Graphics.Arrows;

namespace SolroRen.Graphics.Board.Util
{
    public static class BoardUtils
    {
        public static int BoardReverseForBlackOrientation(this int square, bool lookingOnWhite)
        {
            return lookingOnWhite ? square : 63 - square;
        }
    }
}
