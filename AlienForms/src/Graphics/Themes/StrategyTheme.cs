/*
 * Returns the colours of the provider's PlanHighlightTheme, not a theme of this class's own name,
 * through the factory stored by SetTheme. SetTheme must run before reading.
 */
using SolroRen.Graphics.Colors.Themes;
using SolroRen.Graphics.Colors.Themes.Factories;
using Xamarin.Forms;

namespace AlienForms.Graphics.Themes
{
	partial class StrategyTheme
	{
		private static IThemeFactory<Color> _themeFactory;

		public static void SetTheme(IThemeFactory<Color> themeFactory)
		{
			_themeFactory = themeFactory;
		}

		public static Color Background => _themeFactory.ThemeProvider.PlanHighlightTheme.Background;

		public static Color Text => _themeFactory.ThemeProvider.PlanHighlightTheme.Text;
	}
}
