/*
 * Gives the footer's text and primary glyph colours from the ThemeProvider of the factory stored
 * by SetTheme. Reading either before SetTheme dereferences a null field.
 */
using SolroRen.Graphics.Colors.Themes.Factories;
using Xamarin.Forms;

namespace AlienForms.Graphics.Themes
{
	static partial class MainFooterTheme
	{
		private static IThemeFactory<Color> _themeFactory;

		public static void SetTheme(IThemeFactory<Color> themeFactory)
		{
			_themeFactory = themeFactory;
		}

		public static Color TextColor => _themeFactory.ThemeProvider.MainFooterTheme.TextColor;

		public static Color PrimaryGlyphColor => _themeFactory.ThemeProvider.MainFooterTheme.GlyphPrimaryColor;
	}
}
