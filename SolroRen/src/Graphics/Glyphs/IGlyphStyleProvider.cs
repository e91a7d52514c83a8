/*
 * Returns a string-keyed object dictionary for one style and figure pair.
 */
using System.Collections.Generic;

namespace SolroRen.Graphics.Glyphs
{
    public interface IGlyphStyleProvider
    {
        Dictionary<string, object> InitLabels(AwesomeStyles style, GlyphFigure figure);
    }
}
