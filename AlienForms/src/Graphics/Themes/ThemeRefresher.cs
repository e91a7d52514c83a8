/*
 * Resolves the theme factory from the IOC container and sets the application's light or dark mode
 * from its provider. It then hands that same factory to each theme class, so their getters read
 * from it.
 */
using SolroRen.Graphics.Colors.Themes;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Services;
using Xamarin.Forms;

namespace AlienForms.Graphics.Themes
{
	class ThemeRefresher
	{
		public static void Refresh()
		{
			var themeFactory = IOC.Resolve<IThemeFactory<Xamarin.Forms.Color>>();

			// Only a Dark name selects dark mode, and any other name falls back to Light.
			if (themeFactory.ThemeProvider.ThemeName == ThemeName.Dark)
				Application.Current.UserAppTheme = OSAppTheme.Dark;
			else
				Application.Current.UserAppTheme = OSAppTheme.Light;

			// The calls below point every listed theme class at one shared factory instance.
			AppTheme.SetTheme(themeFactory);
			BoardTheme.SetTheme(themeFactory);
			ButtonTheme.SetTheme(themeFactory);
			ListViewTheme.SetTheme(themeFactory);
			MenuTheme.SetTheme(themeFactory);
			ToolbarTheme.SetTheme(themeFactory);
			MainFooterTheme.SetTheme(themeFactory);
			LeelaPanelTheme.SetTheme(themeFactory);
			StrategyTheme.SetTheme(themeFactory);
		}
	}
}
