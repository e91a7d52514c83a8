/*
 * Lists the four categories a menu item can have: Board, Misc, Education and Training.
 */
namespace SolroRen.UserInterface.Menu.Implementations
{
    public enum MenuItemCategory
    {
        Board, Misc, Education, Training
    }
}
