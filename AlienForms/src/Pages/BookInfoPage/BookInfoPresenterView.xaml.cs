/*
 * Shows one of three child views inside slContentHolder, chosen by the type of the item handed to
 * PresentAsync. Init sets up the original view and the arrow tile list from the view model.
 * Background initialization and first-draw events are passed on to originalView, and Free releases
 * lvPlans and originalView. Only an original painting group puts data into its view (the games
 * list and the main-line text); strategy and arrow groups just switch which view is visible.
 */
using System.Threading.Tasks;
using SolroRen.Navigation;
using SolroRen.Presenters;
using SolroRen.UserInterface;
using SolroRen.Misc;
using SolroRen.ViewModels.Pages.BookInfo;
using SolroRen.UserInterface.ListView;
using SolroRen.Diagrams.PaintingGroups;
using SolroRen.Diagrams.PaintingGroups.OriginalGroup;
using SolroRen.Diagrams.PaintingGroups.Strategy;
using SolroRen.Diagrams.PaintingGroups.BookInfoArrows;
using AlienForms.CustomControls.ListView;
using AlienForms.Graphics.Resolution;
using AlienForms.Graphics.Themes;
using AlienForms.CustomControls.Tiles;
using SolroRen.UserInterface.Tiles;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlienForms.Pages.BookInfoPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BookInfoPresenterView : ContentView, IObjectPresenter, ISpecialControl, SolroRen.Misc.IFreeResources
    {
        public SolroRen.UserInterface.ListView.IListView PlansList
        { get { return lvPlans; } }

        public BookInfoPresenterView()
        {
            InitializeComponent();
        }

        public void Init(BookInfoViewModel bookInfoViewModel)
        {
            originalView.Init(bookInfoViewModel);
            // The arrow list takes the view model's shading box and a tile list built from its
            // position initializers.
            BookInfoTileListAdding.InitTileList(arrowTileList, bookInfoViewModel.ShadingBox, new BookInfoTileList(bookInfoViewModel.PositionInitializers));
        }

        public Task BackgroundInitializationAsync()
        {
            return originalView.BackgroundInitializationAsync();
        }

        public void Free()
        {
            lvPlans.Free();
            originalView.Free();
        }

        public void OnFirstDraw()
        {
            originalView.OnFirstDraw();
        }

        public Task PresentAsync(object item)
        {
            View currentItem = null;

            // Only this branch copies data from the item into its view; the other branches only
            // pick a view.
            if (item is OriginalBookInfoPaintingGroup)
            {
                OriginalBookInfoPaintingGroup items = item as OriginalBookInfoPaintingGroup;
                originalView.MasterGames.SetItemsSource(items.Games);
                originalView.LeelaText = items.LeelaMainLine;
                currentItem = originalView;
            }
            else if (item is StrategyPaintingGroup)
            {
                currentItem = lvPlans;
            }
            else if (BookInfoArrowGroupTester.IsArrowGroup(item))
            {
                currentItem = arrowTileList;
            }

            // Hides every child except the chosen one. If the item matches no branch, currentItem
            // stays null and all children end up hidden.
            foreach (View view in slContentHolder.Children)
            {
                if (view != currentItem)
                    view.IsVisible = false;
            }

            if (currentItem != null)
                currentItem.IsVisible = true;

            // All the work is synchronous, so an already completed task is returned.
            return Task.CompletedTask;
        }
    }
}
