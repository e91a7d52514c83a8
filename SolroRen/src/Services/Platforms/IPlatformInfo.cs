/*
 * Reports the current operating system. For any OperatingSystem value it also gives the store
 * link, store name, display name, glyph and color.
 */
using System.Drawing;
using SolroRen.Graphics.Glyphs;

namespace SolroRen.Services.Platforms
{
    public interface IPlatformInfo
    {
        OperatingSystem Current { get; }
        string GetStoreLink(OperatingSystem platform);
        string GetDisplayName(OperatingSystem platform);
        string GetStoreName(OperatingSystem platform);
        GlyphFigure GetGlyphFigure(OperatingSystem platform);
        Color GetColor(OperatingSystem platform);
    }
}
