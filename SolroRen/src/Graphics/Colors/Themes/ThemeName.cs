/*
 * Light or Dark; Light is the zero default.
 */
namespace SolroRen.Graphics.Colors.Themes
{
    public enum ThemeName
    {
        Light,
        Dark
    }
}
