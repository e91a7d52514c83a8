/*
 * Describes a wide action button that runs the typed command line and then switches to the board
 * page. Its colour is the current wall theme's action colour. Its commander wraps
 * BeforeSwitchingAsync, which reads the command text through a delegate, so the editor's contents
 * are taken when the step runs, not when the button is built.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;

using SolroRen.Graphics.Glyphs;
using SolroRen.CommandLine;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.UserInterface.Common;
using SolroRen.Localization.Texts;


namespace AlienForms.CustomControls.Popups.CommandLine
{
    internal class CommandLineExecuteButton : IWideButton
    {
        public ButtonImportance ButtonImportance => ButtonImportance.Standard;

        public ICommander Commander { get; }

        public string Text => CommonTexts.Execute;
        public string Tooltip => "";

        public GlyphFigure Glyph => GlyphFigure.Next;
        public Color Color { get; }

        private readonly Action _hideMenu;
        private readonly Func<string> _getCommandString;
        private readonly Action<string> _updateUI;
        private readonly ICommandLine _commandLine;

        public CommandLineExecuteButton(IThemeFactory<Color> themeFactory, ICommandLine commandLine, Action hideMenu, Func<string> getCommandString, Action<string> updateUI)
        {
            _commandLine = commandLine;
            _getCommandString = getCommandString;
            _updateUI = updateUI;

            Color = themeFactory.ThemeProvider.WallTheme.Action;

            _hideMenu = hideMenu;
            Commander = new SimpleCommanderForPageSwitch(SolroRen.Navigation.TargetPage.Board,
                BeforeSwitchingAsync);
        }

        /// <summary>
        /// Passes the current command text and the UI-update callback to the command line, and
        /// hands the command line's task back to the page-switch commander.
        /// </summary>
        private Task BeforeSwitchingAsync()
        {
            return _commandLine.ExecuteAsync(_getCommandString(), _updateUI);
        }
    }
}
