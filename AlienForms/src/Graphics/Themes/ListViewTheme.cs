/*
 * Exposes the list view's colour roles by reading them from the factory's current ThemeProvider.
 * SetTheme must run first, because every getter dereferences the stored factory. Nothing is
 * cached, so after SetTheme or a provider change the next read returns the new colours.
 */
using SolroRen.Graphics.Colors.Themes;
using SolroRen.Graphics.Colors.Themes.Factories;
using Xamarin.Forms;

namespace AlienForms.Graphics.Themes
{
	static partial class ListViewTheme
	{
		/// <summary>
		/// This field is shared by every getter and is replaced whole by each SetTheme call. The
		/// last call wins.
		/// </summary>
		private static IThemeFactory<Color> _themeFactory;

		public static void SetTheme(IThemeFactory<Color> themeFactory)
		{
			_themeFactory = themeFactory;
		}

		public static Color Background => _themeFactory.ThemeProvider.ListViewTheme.Background;
		public static Color OnBackground => _themeFactory.ThemeProvider.ListViewTheme.OnBackground;
		public static Color Primary => _themeFactory.ThemeProvider.ListViewTheme.Primary;
		public static Color PrimaryVariant => _themeFactory.ThemeProvider.ListViewTheme.PrimaryVariant;
		public static Color Secondary => _themeFactory.ThemeProvider.ListViewTheme.Secondary;
		public static Color SecondaryVariant => _themeFactory.ThemeProvider.ListViewTheme.SecondaryVariant;
		public static Color OnPrimary => _themeFactory.ThemeProvider.ListViewTheme.OnPrimary;
		public static Color OnSecondary => _themeFactory.ThemeProvider.ListViewTheme.OnSecondary;
		public static Color Surface => _themeFactory.ThemeProvider.ListViewTheme.Surface;
		public static Color OnSurface => _themeFactory.ThemeProvider.ListViewTheme.OnSurface;
		public static Color Error => _themeFactory.ThemeProvider.ListViewTheme.Error;
		public static Color OnError => _themeFactory.ThemeProvider.ListViewTheme.OnError;
		public static Color Accent => _themeFactory.ThemeProvider.ListViewTheme.Accent;
	}
}
