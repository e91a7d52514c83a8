/*
 * Returns the color set for one MaterialDesignPalette value.
 */
namespace SolroRen.Graphics.Colors.Palettes
{
    public interface IColorPaletteFactory
    {
        IMaterialDesignColors GetPalette(MaterialDesignPalette palette);
    }
}
