/*
 * Exposes the toolbar's colour roles, each read from the factory's current ThemeProvider on every
 * access. SetTheme must run first, since every getter dereferences the stored factory.
 * ThemeRefresher.Refresh supplies that factory, and a later call swaps it for all getters at once.
 */
using Xamarin.Forms;
using SolroRen.Graphics.Colors.Themes;
using SolroRen.Graphics.Colors.Themes.Factories;

namespace AlienForms.Graphics.Themes
{
	static partial class ToolbarTheme
	{	
		/// <summary>
		/// This field is shared by every getter and replaced whole by each SetTheme call.
		/// </summary>
		private static IThemeFactory<Color> _themeFactory;

		public static void SetTheme(IThemeFactory<Color> themeFactory)
		{
			_themeFactory = themeFactory;
		}

		public static Color Background => _themeFactory.ThemeProvider.ToolbarTheme.Background;
		public static Color OnBackground => _themeFactory.ThemeProvider.ToolbarTheme.OnBackground;
		public static Color Primary => _themeFactory.ThemeProvider.ToolbarTheme.Primary;
		public static Color PrimaryVariant => _themeFactory.ThemeProvider.ToolbarTheme.PrimaryVariant;
		public static Color Secondary => _themeFactory.ThemeProvider.ToolbarTheme.Secondary;
		public static Color SecondaryVariant => _themeFactory.ThemeProvider.ToolbarTheme.SecondaryVariant;
		public static Color OnPrimary => _themeFactory.ThemeProvider.ToolbarTheme.OnPrimary;
		public static Color OnSecondary => _themeFactory.ThemeProvider.ToolbarTheme.OnSecondary;
		public static Color Surface => _themeFactory.ThemeProvider.ToolbarTheme.Surface;
		public static Color OnSurface => _themeFactory.ThemeProvider.ToolbarTheme.OnSurface;
		public static Color Error => _themeFactory.ThemeProvider.ToolbarTheme.Error;
		public static Color OnError => _themeFactory.ThemeProvider.ToolbarTheme.OnError;
		public static Color Accent => _themeFactory.ThemeProvider.ToolbarTheme.Accent;
	}
}
