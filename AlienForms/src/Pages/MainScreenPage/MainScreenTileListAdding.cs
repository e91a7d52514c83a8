/*
 * Puts a tile list view, bound to the given tiles, into the third row of the main grid, with a top
 * margin of three default paddings.
 */
using SolroRen.Localization.Languages;
using SolroRen.Navigation;
using SolroRen.UserInterface.Tiles;
using AlienForms.CustomControls.Tiles;
using AlienForms.Navigation.ShadingBox;
using Xamarin.Forms;
using AlienForms.Graphics.Resolution;

namespace AlienForms.Pages.MainScreenPage
{
    internal static class MainScreenTileListAdding
    {
        public static void AddTileList(Grid grid, IShadingBox shadingBox, ITileList tileList)
        {
            TileListView tileListView = new TileListView(shadingBox)
            {
                Margin = new Thickness(0, Metrics.DefaultPadding * 3, 0, 0),
                Padding = 0,
                ItemsSource = tileList
            };

            // Grid rows are zero-based, so index 2 is the third row.
            Grid.SetRow(tileListView, 2);
            grid.Children.Add(tileListView);
        }
    }
}
