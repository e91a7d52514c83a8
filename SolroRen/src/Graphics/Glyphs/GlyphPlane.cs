/*
 * Two glyph layers; Primary is the zero default.
 */
namespace SolroRen.Graphics.Glyphs
{
    public enum GlyphPlane
    {
        Primary,
        Secondary
    }
}
