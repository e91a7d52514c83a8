namespace SolroRen.Graphics.Glyphs
{
    /// <summary>
    /// A glyph with the style it is drawn in on a button.
    /// </summary>
    public class GlyphButtonDefinition
    {
        public GlyphFigure Figure { get; }
        public AwesomeStyles Style { get; }

        public GlyphButtonDefinition(GlyphFigure figure, AwesomeStyles style)
        {
            Figure = figure;
            Style = style;
        }
    }
}
