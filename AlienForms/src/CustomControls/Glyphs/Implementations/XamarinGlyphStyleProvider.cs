/*
 * Turns a glyph style and figure into ready-made labels by choosing, per style, a font family, a
 * font size and a colour. Most simple styles go through GlyphInitializer, which builds the label
 * and then gives it full proportional bounds and input transparency. The toolbar-type styles
 * instead build a bare label inline. Theme colours come either through the injected theme factory,
 * read at call time, or from static theme classes. The result is wrapped in a two-key dictionary,
 * so callers see the same shape whatever the style.
 */
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Glyphs;
using AlienForms.Graphics.Resolution;
using AlienForms.Graphics.Themes;
using Xamarin.Forms;

namespace AlienForms.CustomControls.Glyphs.Implementations
{
    internal partial class XamarinGlyphStyleProvider : IGlyphStyleProvider
    {
        /// <summary>
        /// Its ThemeProvider is read afresh in each InitLabels call rather than cached, so colours
        /// follow whatever provider the factory exposes at that moment.
        /// </summary>
        private readonly IThemeFactory<Color> _themeFactory;
        /// <summary>
        /// The initializer only holds a fixed rectangle, so one instance can serve every call.
        /// </summary>
        private readonly GlyphInitializer _glyphInitializer;

        public XamarinGlyphStyleProvider(IThemeFactory<Color> themeFactory)
        {
            _themeFactory = themeFactory;
            // Built here rather than injected, so its font-name mapping and layout rules cannot be
            // swapped per provider.
            _glyphInitializer = new GlyphInitializer();
        }

        /// <summary>
        /// Returns a dictionary whose "PrimaryLabel" and "SecondaryLabel" entries GlyphLabels reads
        /// by key; secondary stays null for every style handled here.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, object> InitLabels(AwesomeStyles style, GlyphFigure figure)
        {
            // Both start null so an unmatched style still yields a valid dictionary.
            Label primaryLabel = null;
            // Never assigned below; passing this null to SetFullLayoutBoundsForAbsView makes that
            // loop handle only the primary label.
            Label secondaryLabel = null;
            // Usable toolbar height, the base size for the menu and panel glyph styles.
            var height = Metrics.ToolbarHeight - Metrics.ToolbarYStart;
            // Sizes come from two sources: Metrics constants for buttons and tiles, and fractions
            // of the usable toolbar height for the toolbar-type styles.
            switch (style)
            {
                case AwesomeStyles.EngineLow:
                    // The three engine styles differ only in which EnergyTheme colour they take.
                    _glyphInitializer.InitSimpleGlyph(figure, AwesomeFamily.Regular, 
                        Metrics.FloatingButtonGlyphSize, _themeFactory.ThemeProvider.EnergyTheme.Low, 
                        out primaryLabel);
                    _glyphInitializer.SetFullLayoutBoundsForAbsView(primaryLabel, secondaryLabel);
                    break;
                case AwesomeStyles.EngineHigh:
                    _glyphInitializer.InitSimpleGlyph(figure, AwesomeFamily.Regular,
                        Metrics.FloatingButtonGlyphSize, _themeFactory.ThemeProvider.EnergyTheme.High,
                        out primaryLabel);
                    _glyphInitializer.SetFullLayoutBoundsForAbsView(primaryLabel, secondaryLabel);
                    break;
                case AwesomeStyles.EngineStop:
                    _glyphInitializer.InitSimpleGlyph(figure, AwesomeFamily.Regular,
                        Metrics.FloatingButtonGlyphSize, _themeFactory.ThemeProvider.EnergyTheme.Stopped,
                        out primaryLabel);
                    _glyphInitializer.SetFullLayoutBoundsForAbsView(primaryLabel, secondaryLabel);
                    break;
                case AwesomeStyles.FloatingAction:
                    // Takes its colour from the static AppTheme, not from the theme factory.
                    _glyphInitializer.InitSimpleGlyph(figure, AwesomeFamily.Regular,
                        Metrics.FloatingButtonGlyphSize, AppTheme.OnPrimary,
                        out primaryLabel);
                    _glyphInitializer.SetFullLayoutBoundsForAbsView(primaryLabel, secondaryLabel);
                    break;
                // Brands glyphs at 60% of the tile width.
                case AwesomeStyles.Brand:
                    // For example, a tile width of 100 gives a font size of 60.
                    _glyphInitializer.InitSimpleGlyph(figure, AwesomeFamily.Brands,
                        Metrics.TileWidth * 0.6, AppTheme.OnBackground,
                        out primaryLabel);
                    _glyphInitializer.SetFullLayoutBoundsForAbsView(primaryLabel, secondaryLabel);
                    break;
                case AwesomeStyles.Highlighter:
                    // Uses the solid family, unlike the regular family of the button styles above.
                    _glyphInitializer.InitSimpleGlyph(figure, AwesomeFamily.Solid,
                        Metrics.HighlighterGlyphSize, AppTheme.OnPrimary,
                        out primaryLabel);
                    _glyphInitializer.SetFullLayoutBoundsForAbsView(primaryLabel, secondaryLabel);
                    break;
                // Half the usable toolbar height, e.g. a toolbar height of 56 starting at 16 gives
                // 40 and a font size of 20.
                case AwesomeStyles.BottomWelcome:
                    // Colour comes from the static MainFooterTheme rather than the theme factory.
                    _glyphInitializer.InitSimpleGlyph(figure, AwesomeFamily.Solid, 
                        height * 0.5, MainFooterTheme.PrimaryGlyphColor, 
                        out primaryLabel);
                    _glyphInitializer.SetFullLayoutBoundsForAbsView(primaryLabel, secondaryLabel);
                    break;
                // These toolbar styles build the label directly, so it gets no full-layout bounds,
                // no input transparency and default alignment.
                case AwesomeStyles.Toolbar:
                    // Font names are written out here, so they must match the names
                    // GlyphInitializer maps to and the fonts registered with the app.
                    primaryLabel = new Label
                    {
                        Text = AwesomeConverter.Convert(figure, GlyphPlane.Primary),
                        FontSize = height * 0.5,
                        TextColor = _themeFactory.ThemeProvider.ToolbarTheme.OnPrimary,
                        FontFamily = "AwesomeLight"
                    };
                    break;
                case AwesomeStyles.GoToBoard:
                    // Same size and colour as Toolbar; only the font, solid instead of light,
                    // differs.
                    primaryLabel = new Label
                    {
                        Text = AwesomeConverter.Convert(figure, GlyphPlane.Primary),
                        FontSize = height * 0.5,
                        TextColor = _themeFactory.ThemeProvider.ToolbarTheme.OnPrimary,
                        FontFamily = "AwesomeSolid"
                    };
                    break;
                case AwesomeStyles.LeelaPanel:
                    // The only style coloured from LeelaPanelTheme.
                    primaryLabel = new Label
                    {
                        Text = AwesomeConverter.Convert(figure, GlyphPlane.Primary),
                        FontSize = height * 0.5,
                        TextColor = _themeFactory.ThemeProvider.LeelaPanelTheme.Text,
                        FontFamily = "AwesomeSolid"
                    };
                    break;
                // Uses the full usable toolbar height rather than half.
                case AwesomeStyles.Navigation:
                    // With the toolbar height of 56 starting at 16, this gives a font size of 40.
                    primaryLabel = new Label
                    {
                        Text = AwesomeConverter.Convert(figure, GlyphPlane.Primary),
                        FontSize = height,
                        TextColor = _themeFactory.ThemeProvider.DefaultTheme.OnBackground,
                        FontFamily = "AwesomeSolid"
                    };
                    break;
                // Unlike the other InitSimpleGlyph styles, this one gets no full-layout bounds and
                // keeps default input handling.
                case AwesomeStyles.TileIcon:
                    // Same 60% tile sizing as Brand, but in the solid family instead of brands.
                    _glyphInitializer.InitSimpleGlyph(figure, AwesomeFamily.Solid, 
                        Metrics.TileWidth * 0.6, AppTheme.OnBackground,
                        out primaryLabel);
                    break;
                case AwesomeStyles.TrainingClock:
                    // Shares the light font and ToolbarTheme.OnSecondary colour with Hamburger;
                    // both differ from Toolbar only in that colour.
                    primaryLabel = new Label
                    {
                        Text = AwesomeConverter.Convert(figure, GlyphPlane.Primary),
                        FontSize = height/2,
                        TextColor = _themeFactory.ThemeProvider.ToolbarTheme.OnSecondary,
                        FontFamily = "AwesomeLight"
                    };
                    break;
                case AwesomeStyles.Hamburger:
                    primaryLabel = new Label
                    {
                        Text = AwesomeConverter.Convert(figure, GlyphPlane.Primary),
                        FontSize = height * 0.5,
                        TextColor = _themeFactory.ThemeProvider.ToolbarTheme.OnSecondary,
                        FontFamily = "AwesomeLight"
                    };
                    // An unlisted style falls through with both labels null.
                    break;
            }
            // Both keys are always present, even when their values are null, so a lookup by these
            // names never throws KeyNotFoundException; callers must check for null instead.
            return new System.Collections.Generic.Dictionary<string, object>
            {
                {"PrimaryLabel", primaryLabel},
                {"SecondaryLabel", secondaryLabel}
            };
        }
    }
}
