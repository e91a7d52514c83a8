/*
 * Builds and swaps the active theme provider. SetTheme picks the dark or the default provider by
 * numeric ID, and ThemeProvider returns whichever one was built last. The getter and SetTheme
 * share one lock, so the read and the replacement cannot interleave. ThemeProvider returns null
 * until SetTheme has been called at least once.
 */
using System;
using System.Drawing;
using SolroRen.Graphics.Colors.Palettes;
using SolroRen.Graphics.Colors.Themes.Implementations.DarkTheme;
using SolroRen.Graphics.Colors.Themes.Implementations.DefaultTheme;

namespace SolroRen.Graphics.Colors.Themes.Factories
{
    public class DefaultThemeFactory<PlatformColor> : IThemeFactory<PlatformColor>
    {
        /// <summary>
        /// This is the only ID that selects the dark theme.
        /// </summary>
        private const int DARK_THEME = 1;

        private readonly IColorPaletteFactory _colorPaletteFactory;
        private readonly Func<Color, PlatformColor> _convert;

        private IThemeProvider<PlatformColor> _themeProvider;
        public IThemeProvider<PlatformColor> ThemeProvider
        {
            get
            {
                lock (_themeLock)
                {
                    return _themeProvider;
                }
            }
        }

        private readonly object _themeLock = new object();

        public DefaultThemeFactory(IColorPaletteFactory colorPaletteFactory, Func<Color, PlatformColor> convert)
        {
            _colorPaletteFactory = colorPaletteFactory;
            _convert = convert;
        }

        public void SetTheme(int themeID)
        {
            lock (_themeLock)
            {
                // Any other ID, such as 0, 2 or -1, falls through to the default provider. Each
                // call builds a new provider, even when the ID has not changed.
                if (themeID == DARK_THEME)
                {
                    _themeProvider = new DarkThemeProvider<PlatformColor>(_colorPaletteFactory, _convert);
                    return;
                }

                _themeProvider = new DefaultThemeProvider<PlatformColor>(_colorPaletteFactory, _convert);
            }
        }
    }
}
