/*
 * Lists the kinds of popup window a factory can create; Menu is the only value.
 */
namespace SolroRen.Windows
{
    public enum PopupWindows
    {
        Menu
    }
}
