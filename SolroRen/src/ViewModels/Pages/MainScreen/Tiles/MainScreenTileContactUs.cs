/*
 * Describes the main-screen contact tile, which starts composing an e-mail to the support address
 * when it is activated. Its letter, label, glyph and category are constants. The constructor
 * stores the injected e-mail writer, reads the tile colour from the theme, and builds a one-task
 * commander whose action awaits that writer.
 */
using System;
using System.Drawing;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Glyphs;
using SolroRen.Localization.Texts;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders.OneTask;
using SolroRen.UserInterface.Common;
using SolroRen.UserInterface.Popups.Implementations;
using SolroRen.UserInterface.Tiles;

namespace SolroRen.ViewModels.Pages.MainScreen.Tiles
{
    internal class MainScreenTileContactUs : ITileItem
    {
        /// <summary>
        /// The commander's action reads this field through the tile instance each time it runs, not
        /// at construction.
        /// </summary>
        private readonly IEmailWriter _emailWriter;

        public TileItemCategory Category => TileItemCategory.Default;

        public string Letter => "E";

        public string Text => CommonTexts.ContactUs;

        public string Tooltip => null;

        public GlyphFigure Glyph => GlyphFigure.Email;

        public Color Color { get; }

        public ICommander Commander { get; }

        public MainScreenTileContactUs(IEmailWriter emailWriter, IThemeFactory<Color> themeFactory)
        {
            _emailWriter = emailWriter;
            Color = themeFactory.ThemeProvider.TileTheme.ContactUs;
            Commander = new SimpleCommanderForOneTask(
                TaskTiming.IsPresentAction,
                async unused =>
                {
                    await _emailWriter.ComposeAsync("support@mail.example");
                });
        }
    }
}
