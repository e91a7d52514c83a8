/*
 * Two board theme kinds; Default is zero, the default value.
 */
namespace SolroRen.Graphics.Colors.Themes.Board
{
    public enum BoardThemeType
    {
        Default,
        Micro
    }
}
