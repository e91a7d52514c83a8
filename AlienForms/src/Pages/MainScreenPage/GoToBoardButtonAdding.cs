/*
 * Creates a GoToBoardView over the given shading box and adds it to the grid.
 */
using SolroRen.Navigation;
using AlienForms.CustomControls.GoToBoardButton;
using Xamarin.Forms;

namespace AlienForms.Pages.MainScreenPage
{
    internal class GoToBoardButtonAdding
    {
        public static void AddButtonToGrid(Grid grid,IShadingBox shadingBox)
        {
            var goToBoardButton = new GoToBoardView(shadingBox);
            // No row is set, so the view starts at row 0 and spans rows 0 and 1.
            Grid.SetRowSpan(goToBoardButton, 2);
            grid.Children.Add(goToBoardButton);
        }
    }
}
