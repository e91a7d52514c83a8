/*
 * Builds the popup's single execute button and appends it to the given stack layout.
 */
using System;
using System.Threading.Tasks;

using SolroRen.Navigation;
using SolroRen.CommandLine;
using SolroRen.UserInterface.Commands.Implementations.Animations;
using SolroRen.UserInterface.Commands;
using SolroRen.Graphics.Colors.Themes.Factories;

using AlienForms.CustomControls.Toolbox;

using Xamarin.Forms;
using Color = System.Drawing.Color;

namespace AlienForms.CustomControls.Popups.CommandLine
{
    internal class TerminalPopupButtonAdding
    {
        public static void AddButtons(
            StackLayout stackLayout,
            IShadingBox shadingBox,
            ICommandLine commandLine,
            IThemeFactory<Color> themeFactory,
            Action hideMenuRequest,
            Func<ICommanderDictionary, Task> cleanAnimation,
            Func<string> getCommandString,
            Action<string> updateUI)
        {
            // The animator uses the popup's shading box, so its present animation drives the same
            // overlay that the popup uses.
            ButtonAnimator animator = new ButtonAnimator(shadingBox);

            CommandLineExecuteButton executeButton = new CommandLineExecuteButton(themeFactory, commandLine,
                hideMenuRequest, getCommandString, updateUI);

            // The same hideMenuRequest goes to both the execute button and the WallButton.
            // WallButton also gets the cleaning step, which waits for the popup to finish closing,
            // and the animator's present animation.
            WallButton wallButton = new WallButton(executeButton,
                hideMenuRequest, cleanAnimation, animator.PresentAnimationAsync);

            stackLayout.Children.Add(wallButton);
        }
    }
}
