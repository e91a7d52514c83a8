/*
 * Nineteen color families accepted by IColorPaletteFactory.GetPalette; Red is zero, the default
 * value.
 */
namespace SolroRen.Graphics.Colors.Palettes
{
    public enum MaterialDesignPalette
    {
        Red,
        Pink,
        Purple,
        DeepPurple,
        Indigo,
        Blue,
        LightBlue,
        Cyan,
        Teal,
        Green,
        LightGreen,
        Lime,
        Yellow,
        Amber,
        Orange,
        DeepOrange,
        Brown,
        Gray,
        BlueGray
    }
}
