using System.Drawing;
using SolroRen.Graphics.Colors.Themes;
using SolroRen.UserInterface.Pieces;

namespace SolroRen.Chess.Strategy
{
    /// <summary>
    /// How often a plan is played together with the selected plan, in the order plans are sorted.
    /// </summary>
    public enum PlanHighlight
    {
        NoHighlight,
        Selected,
        MoreFrequent,
        SameFrequent,
        LessFrequent,
        Eliminated
    }

    /// <summary>
    /// One row of the plans list: the piece, its route and the share of games that played it.
    /// </summary>
    public class PlanInfo : IBackgroundedPiece
    {
        public PlanHighlight Highlight { get; }
        public int OriginalIndex { get; }
        public string Move { get; }
        public string GeneralStringInfo { get; }
        public int Piece { get; }
        public Color Background { get; private set; }

        public PlanInfo(int originalIndex, int piece, string move, string generalStringInfo, PlanHighlight highlight)
        {
            OriginalIndex = originalIndex;
            Piece = piece;
            Move = move;
            GeneralStringInfo = generalStringInfo;
            Highlight = highlight;
        }

        public void SetBackground(IPlanHighlightTheme<Color> theme)
        {
            switch (Highlight)
            {
                case PlanHighlight.Selected: Background = theme.Selected; break;
                case PlanHighlight.MoreFrequent: Background = theme.MoreFrequent; break;
                case PlanHighlight.SameFrequent: Background = theme.SameFrequent; break;
                case PlanHighlight.LessFrequent: Background = theme.LessFrequent; break;
                case PlanHighlight.Eliminated: Background = theme.Eliminated; break;
                default: Background = theme.NoHighlight; break;
            }
        }
    }
}
