/*
 * Says whether a toolbar button is enabled or disabled; Enabled is the zero default.
 */
namespace SolroRen.UserInterface.Toolbar
{
    public enum ToolbarButtonState
    {
        Enabled, Disabled
    }
}
