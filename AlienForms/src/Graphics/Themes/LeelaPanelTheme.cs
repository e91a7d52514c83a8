/*
 * Gives the panel's background and text colours from the factory stored by SetTheme. Each read
 * goes through the factory's current ThemeProvider, so reading before SetTheme throws
 * NullReferenceException.
 */
using SolroRen.Graphics.Colors.Themes;
using SolroRen.Graphics.Colors.Themes.Factories;
using Xamarin.Forms;

namespace AlienForms.Graphics.Themes
{
	public partial class LeelaPanelTheme
	{
		private static IThemeFactory<Color> _themeFactory;

		public static void SetTheme(IThemeFactory<Color> themeFactory)
		{
			_themeFactory = themeFactory;
		}

		public static Color BackgroundColor => _themeFactory.ThemeProvider.LeelaPanelTheme.Background;

		public static Color TextColor => _themeFactory.ThemeProvider.LeelaPanelTheme.Text;
	}
}
