/*
 * Exposes the app's named theme colors as static properties that all read through one factory
 * stored by SetTheme. Each getter goes to the factory's ThemeProvider.DefaultTheme on every
 * access, so nothing is cached here and a new factory changes every color at once. SetTheme must
 * run before any property is read, because every getter dereferences the stored field.
 */
using SolroRen.Graphics.Colors.Themes.Factories;
using Xamarin.Forms;

namespace AlienForms.Graphics.Themes
{
    internal static partial class AppTheme
    {
        /// <summary>
        /// Shared by every property below; it stays null until SetTheme is called, and any color
        /// read before that throws NullReferenceException.
        /// </summary>
        private static IThemeFactory<Color> _themeFactory;

        /// <summary>
        /// Can be called again at any time; later reads go to the new factory.
        /// </summary>
        public static void SetTheme(IThemeFactory<Color> themeFactory)
        {
            _themeFactory = themeFactory;
        }

        //Background Properties
        public static Color Background => _themeFactory.ThemeProvider.DefaultTheme.Background;

        public static Color OnBackground => _themeFactory.ThemeProvider.DefaultTheme.OnBackground;

        //Primary Properties
        public static Color Primary => _themeFactory.ThemeProvider.DefaultTheme.Primary;

        public static Color PrimaryVariant => _themeFactory.ThemeProvider.DefaultTheme.PrimaryVariant;

        public static Color Secondary => _themeFactory.ThemeProvider.DefaultTheme.Secondary;

        public static Color SecondaryVariant => _themeFactory.ThemeProvider.DefaultTheme.SecondaryVariant;

        //Primary on...
        public static Color OnPrimary => _themeFactory.ThemeProvider.DefaultTheme.OnPrimary;

        public static Color OnPrimaryVariant => _themeFactory.ThemeProvider.DefaultTheme.OnPrimaryVariant;

        public static Color OnSecondary => _themeFactory.ThemeProvider.DefaultTheme.OnSecondary;

        //Surface Properties
        public static Color Surface => _themeFactory.ThemeProvider.DefaultTheme.Surface;

        public static Color OnSurface => _themeFactory.ThemeProvider.DefaultTheme.OnSurface;

        //Error Properties
        public static Color Error => _themeFactory.ThemeProvider.DefaultTheme.Error;

        public static Color OnError => _themeFactory.ThemeProvider.DefaultTheme.OnError;


        //Accent Properties
        public static Color Accent => _themeFactory.ThemeProvider.DefaultTheme.Accent;
    }
}
