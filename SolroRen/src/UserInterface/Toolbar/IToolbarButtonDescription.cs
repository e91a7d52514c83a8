/*
 * A toolbar button description that adds an enabled or disabled state.
 */
using SolroRen.UserInterface.Common;

namespace SolroRen.UserInterface.Toolbar
{
    public interface IToolbarButtonDescription : IToolbarButton, IButton
    {
        ToolbarButtonState State { get; }
    }
}
