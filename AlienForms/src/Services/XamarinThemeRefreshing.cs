/*
 * Keeps the colour theme in step across System.Drawing, Xamarin.Forms and SkiaSharp colour types.
 * It switches one theme factory for each type, then calls ThemeRefresher.Refresh. The theme ID is
 * read from preferences and applied on construction, and it is rewritten only when Refresh
 * receives a different ID.
 */
using System.Drawing;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Colors.Themes.Menu;
using SolroRen.Services;
using AlienForms.Graphics.Themes;
using SkiaSharp;

namespace AlienForms.Services
{
    internal partial class XamarinThemeRefreshing : IThemeRefreshing
    {
        private const int DefaultTheme = 0;
        private const string KeyName = "global_theme_id";
        private readonly IPreferences _preferences;
        private readonly IThemeFactory<Color> _sdFactory;
        private readonly IThemeFactory<Xamarin.Forms.Color> _xfFactory;
        private readonly IThemeFactory<SKColor> _ssFactory;
        private int _currentThemeID;

        public XamarinThemeRefreshing(IPreferences preferences, IThemeFactory<Color> sdFactory, IThemeFactory<Xamarin.Forms.Color> xfFactory, IThemeFactory<SKColor> ssFactory)
        {
            _preferences = preferences;
            _sdFactory = sdFactory;
            _xfFactory = xfFactory;
            _ssFactory = ssFactory;
            // The stored ID is applied without being written back, so construction leaves
            // preferences unchanged.
            _currentThemeID = _preferences.ReadInt(KeyName, DefaultTheme);
            RefreshInternal(_currentThemeID);
        }

        public bool Refresh(int themeID)
        {
            if (themeID == _currentThemeID)
            {
                return false;
            }

            // The field and the preference are updated only after the switch. An exception while
            // applying therefore leaves the old ID both in memory and in storage.
            RefreshInternal(themeID);
            _currentThemeID = themeID;
            _preferences.WriteInt(KeyName, themeID);

            return true;
        }

        private void RefreshInternal(int themeID)
        {
            _sdFactory.SetTheme(themeID);
            _xfFactory.SetTheme(themeID);
            _ssFactory.SetTheme(themeID);
            ThemeRefresher.Refresh();
        }
    }
}
