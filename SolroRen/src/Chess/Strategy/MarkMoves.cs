/*
 * Three ratio thresholds for red, green and blue move marks; each defaults to zero.
 */
namespace SolroRen.Chess.Strategy
{
    public struct MarkMoves
    {
        public double maxRatioToBeRed;
        public double minRatioToBeGreen;
        public double minRatioToBeBlue;
    }
}
