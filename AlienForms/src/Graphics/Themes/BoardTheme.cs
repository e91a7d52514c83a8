/*
 * Same pattern as AppTheme, but reads the board palette from ThemeProvider.DefaultBoardTheme
 * through its own separately stored factory.
 */
using SolroRen.Graphics.Colors.Themes.Factories;
using Xamarin.Forms;

namespace AlienForms.Graphics.Themes
{
    internal static partial class BoardTheme
    {
        /// <summary>
        /// Separate from AppTheme's field, so this class needs its own SetTheme call before any
        /// color is read.
        /// </summary>
        private static IThemeFactory<Color> _themeFactory;

        public static void SetTheme(IThemeFactory<Color> themeFactory)
        {
            _themeFactory = themeFactory;
        }

        public static Color Background => _themeFactory.ThemeProvider.DefaultBoardTheme.Background;

        public static Color DarkSquare => _themeFactory.ThemeProvider.DefaultBoardTheme.DarkSquare;

        public static Color LightSquare => _themeFactory.ThemeProvider.DefaultBoardTheme.LightSquare;
    }
}
