/*
 * Applies the shared setup for a tile list: it attaches the shading box, sets the spacing and
 * binds the given tiles as the items source.
 */
using SolroRen.Navigation;
using SolroRen.UserInterface.Tiles;
using AlienForms.CustomControls.Tiles;
using AlienForms.Graphics.Resolution;
using Xamarin.Forms;

namespace AlienForms.Pages.BookInfoPage
{
    class BookInfoTileListAdding
    {
        public static void InitTileList(TileListView tileListView, IShadingBox shadingBox, ITileList tileList)
        {
            tileListView.SetShadingBox(shadingBox);
            // The top margin is three times the default padding, with no side or bottom margin.
            tileListView.Margin = new Thickness(0, Metrics.DefaultPadding * 3, 0, 0);
            tileListView.Padding = 0;
            tileListView.ItemsSource = tileList;
        }
    }
}
