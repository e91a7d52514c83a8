/*
 * Serves standard and outline button colours by reading the factory's current provider on every
 * property access, so nothing is cached here and a new factory passed to SetTheme changes all six
 * colours from the next read.
 */
using SolroRen.Graphics.Colors.Themes.Factories;
using Xamarin.Forms;

namespace AlienForms.Graphics.Themes
{
    public partial class ButtonTheme
    {
        /// <summary>
        /// Null until SetTheme runs, so reading any colour before then throws a
        /// NullReferenceException.
        /// </summary>
        private static IThemeFactory<Color> _themeFactory;

        /// <summary>
        /// Must be set before any button colour is read; each getter reads the provider's button
        /// theme on every access.
        /// </summary>
        public static void SetTheme(IThemeFactory<Color> themeFactory)
        {
            _themeFactory = themeFactory;
        }

        public static Color StandardPrimary => _themeFactory.ThemeProvider.ButtonTheme.StandardPrimary;

        public static Color StandardPrimaryVariant => _themeFactory.ThemeProvider.ButtonTheme.StandardPrimaryVariant;

        public static Color StandardOnPrimary => _themeFactory.ThemeProvider.ButtonTheme.StandardOnPrimary;

        public static Color OutlinePrimary => _themeFactory.ThemeProvider.ButtonTheme.OutlinePrimary;

        public static Color OutlinePrimaryVariant => _themeFactory.ThemeProvider.ButtonTheme.OutlinePrimaryVariant;

        public static Color OutlineOnPrimary => _themeFactory.ThemeProvider.ButtonTheme.OutlineOnPrimary;
    }
}
