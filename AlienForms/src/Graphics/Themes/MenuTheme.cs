/*
 * Exposes the menu's colour roles from the factory's current ThemeProvider. SetTheme has to run
 * before any getter, since each one dereferences the stored factory. No value is cached, so a
 * later SetTheme or provider change shows on the next read.
 */
using SolroRen.Graphics.Colors.Themes;
using SolroRen.Graphics.Colors.Themes.Factories;
using Xamarin.Forms;

namespace AlienForms.Graphics.Themes
{
	static partial class MenuTheme
	{
		/// <summary>
		/// This field is shared by all getters and overwritten by each SetTheme call.
		/// </summary>
		private static IThemeFactory<Color> _themeFactory;

		public static void SetTheme(IThemeFactory<Color> themeFactory)
		{
			_themeFactory = themeFactory;
		}

		public static Color Background => _themeFactory.ThemeProvider.MenuTheme.Background;
		public static Color OnBackground => _themeFactory.ThemeProvider.MenuTheme.OnBackground;
		public static Color Primary => _themeFactory.ThemeProvider.MenuTheme.Primary;
		public static Color PrimaryVariant => _themeFactory.ThemeProvider.MenuTheme.PrimaryVariant;
		public static Color Secondary => _themeFactory.ThemeProvider.MenuTheme.Secondary;
		public static Color SecondaryVariant => _themeFactory.ThemeProvider.MenuTheme.SecondaryVariant;
		public static Color OnPrimary => _themeFactory.ThemeProvider.MenuTheme.OnPrimary;
		public static Color OnSecondary => _themeFactory.ThemeProvider.MenuTheme.OnSecondary;
		public static Color Surface => _themeFactory.ThemeProvider.MenuTheme.Surface;
		public static Color OnSurface => _themeFactory.ThemeProvider.MenuTheme.OnSurface;
		public static Color Error => _themeFactory.ThemeProvider.MenuTheme.Error;
		public static Color OnError => _themeFactory.ThemeProvider.MenuTheme.OnError;
		public static Color Accent => _themeFactory.ThemeProvider.MenuTheme.Accent;
	}
}
