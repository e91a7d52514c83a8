/*
 * Shows one view per item inside a scroll view, reusing and hiding child views as the item source
 * changes. It highlights a selected index, scrolls that cell into view, and raises ClickEvent with
 * the index of a tapped cell. BackgroundInitializationAsync must run first, because it builds the
 * property provider, scroll view and child layout that the other methods use. OnFirstDraw then
 * attaches the scroll view as the control's content. Cells are created from ItemsTemplate, and the
 * item at position i is always bound to child i.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SolroRen.Misc;
using SolroRen.UserInterface;
using SolroRen.UserInterface.ListView;
using SolroRen.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AlienForms.CustomControls.ListView.ChildLayouts;
using AlienForms.Graphics.Themes;
using AlienForms.Graphics.Animations;

namespace AlienForms.CustomControls.ListView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlienListView : ContentView, ISelectableListView, IFreeResources
    {
        /// <summary>
        /// Template from which each new cell is built when the items outnumber the existing
        /// children, so it must be set before the first SetItemsSource that needs a new cell.
        /// </summary>
        public static readonly BindableProperty ItemsTemplateProperty = BindableProperty.Create(
                                                    nameof(ItemsTemplate), 
                                                    typeof(ControlTemplate), 
                                                    typeof(AlienListView),
                                                    defaultBindingMode: BindingMode.OneTime);
                                                    
        /// <summary>
        /// Read only in BackgroundInitializationAsync, where it picks the property provider and the
        /// layout: FlexMoves gives a flex layout and every other value gives a stack layout.
        /// </summary>
        public static readonly BindableProperty VariantProperty = BindableProperty.Create(
                                                    nameof(Variant), 
                                                    typeof(ListVariant), 
                                                    typeof(AlienListView),
                                                    defaultValue: ListVariant.Standard,
                                                    defaultBindingMode: BindingMode.OneTime);

        private const int SCROLL_ANIMATION_DURATION = 250;
        private const int CLICK_ANIMATION_DURATION = 250;

        private ListPropertyProvider _listPropertyProvider;
        private ScrollView _scrollView;
        private IChildrenList _childrenList;
        private IEnumerable<object> _itemsSource;
        private readonly IAppEnabling _appEnabling;

        public ControlTemplate ItemsTemplate
        {
            get => (ControlTemplate)GetValue(ItemsTemplateProperty);
            set => SetValue(ItemsTemplateProperty, value);
        }
        public ListVariant Variant
        {
            get => (ListVariant)GetValue(VariantProperty);
            set => SetValue(VariantProperty, value);
        }
        public event ListClickInfo ClickEvent;
        /// <summary>
        /// -1 means nothing is selected, and SelectIndex accepts -1 to clear the highlight.
        /// </summary>
        public int Selection { get; private set; } = -1;


        /// <summary>
        /// Resolved before InitializeComponent and used by AnimateClick to turn app input off and
        /// back on.
        /// </summary>
        public AlienListView()
        {
            _appEnabling = IOC.Resolve<IAppEnabling>();
            InitializeComponent();
        }

        /// <summary>
        /// Count() enumerates the whole sequence on each call.
        /// </summary>
        public int GetItemsCount()
        {
            if (_itemsSource == null)
                return 0;
            else
                return _itemsSource.Count();
        }

        /// <summary>
        /// Children are reused by index and never removed, so the child list only grows. For
        /// example, with 5 children and 3 items, children 0 to 2 are rebound and shown while 3 and
        /// 4 are hidden. A later set of 7 items rebinds 0 to 4 and creates 5 and 6 from the
        /// template.
        /// </summary>
        private void EnsureEnoughItems()
        {
            try
            {
                var count = _childrenList.Children.Count;
                var usedChildren = 0;

                if (_itemsSource != null)
                {
                    var enumerator = _itemsSource.GetEnumerator();
                    for (int i = 0; enumerator.MoveNext(); i++)
                    {
                        View cell = null;
                        if (i >= count)
                        {
                            cell = ItemsTemplate.CreateContent() as View;
                            cell.BindingContext = enumerator.Current;

                            // Only newly created cells get a recognizer, so a reused cell keeps
                            // the single one it already has.
                            var tap = new TapGestureRecognizer();
                            tap.Tapped += OnItemTap;
                            cell.GestureRecognizers.Add(tap);

                            _childrenList.Children.Add(cell);
                        }
                        else
                        {
                            cell = _childrenList.Children[i];
                            cell.BindingContext = enumerator.Current;
                            cell.IsVisible = true;
                        }
                        // Cells that implement IRefreshControl are refreshed after every
                        // rebinding, not only when they are created.
                        if (cell is IRefreshControl refreshControl)
                            refreshControl.Refresh();

                        usedChildren++;
                    }
                }

                count = _childrenList.Children.Count;
                // Visible children always form a prefix of the list, so reaching an already hidden
                // child means every child after it is hidden too.
                for (int i = usedChildren; i < count; i++)
                {
                    if (!_childrenList.Children[i].IsVisible)
                        break;

                    _childrenList.Children[i].IsVisible = false;
                }
            }
            catch (Exception e)
            {
                _ = e.Message;
            }
        }

        private void OnItemTap(object sender, EventArgs e)
        {
            // The sender is the cell the recognizer was attached to, so its position in the
            // children equals the index of its item.
            var index = _childrenList.Children.IndexOf((View)sender);
            ClickEvent?.Invoke(index);
        }

        /// <summary>
        /// Returns null for an out-of-range index; a hidden child past the current item count is
        /// still returned.
        /// </summary>
        public View GetView(int index)
        {
            if (_childrenList == null
                || _childrenList.Children == null
                || index < 0
                || index >= _childrenList.Children.Count)
                return null;

            return _childrenList.Children[index];
        }

        public void SelectIndex(int index)
        {
            // Valid indices run from -1 to item count minus 1, and a matching child must exist;
            // anything else leaves the selection unchanged.
            if (_childrenList == null
                || _itemsSource == null
                || index < -1
                || index >= _itemsSource.Count()
                || _childrenList.Children.Count <= index)
                return;

            var oldSelection = Selection;
            Selection = index;
            var count = _itemsSource.Count();

            View newSelected = null;
            View oldSelected = null;

            if (Selection > -1 && Selection < count)
                newSelected = _childrenList.Children[Selection];

            // Skipped when the same index is selected again, so the cell keeps its accent color
            // instead of being reset.
            if (oldSelection > -1 && oldSelection < count && oldSelection != Selection)
                oldSelected = _childrenList.Children[oldSelection];

            if (newSelected != null)
                newSelected.BackgroundColor = ListViewTheme.Accent;

            // The old cell falls back to the provider's list background rather than to a theme
            // color.
            if (oldSelected != null)
                oldSelected.BackgroundColor = _listPropertyProvider.GetBackgroundColor();

            // Scrolling only happens for stack layouts with more than one child, and only after
            // OnFirstDraw has set the content.
            if (newSelected != null && _childrenList.View is StackLayout && _childrenList.Children.Count > 1 && base.Content != null)
            {
                // The animation runs from the current offset to the target offset on the stack's
                // axis and holds the other axis at the target point. Each tick jumps with an
                // unanimated ScrollToAsync, about every 16 ms over 250 ms.
                var point = _scrollView.GetScrollPositionForElement(newSelected, ScrollToPosition.Start);

                Animation animation;
                if (_listPropertyProvider.GetStackOrientation() == StackOrientation.Horizontal)
                    animation = new Animation(v => { _scrollView.ScrollToAsync(v, point.Y, false); }, _scrollView.ScrollX, point.X);
                else
                    animation = new Animation(v => { _scrollView.ScrollToAsync(point.X, v, false); }, _scrollView.ScrollY, point.Y);

                animation.Commit(_scrollView, "MovingMoves", 16, (uint)SCROLL_ANIMATION_DURATION, Easing.SinInOut);
            }
        }

        public void SetItemsSource(IEnumerable<object> items)
        {
            _itemsSource = items;
            EnsureEnoughItems();
        }

        /// <summary>
        /// All work here is synchronous and an already completed task is returned; Variant must be
        /// set before this call.
        /// </summary>
        public Task BackgroundInitializationAsync()
        {
            _listPropertyProvider = new ListPropertyProvider(Variant);

            _scrollView = new ScrollView()
            {
                BackgroundColor = _listPropertyProvider.GetBackgroundColor(),
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                Orientation = _listPropertyProvider.GetScrollOrientation(),
                WidthRequest = _listPropertyProvider.GetWidthRequest(),
                Margin = default(Thickness),
                Padding = default(Thickness)
            };

            if (Variant == ListVariant.FlexMoves)
            {
                _childrenList = new FlexChildLayout();
            }
            else
            {
                _childrenList = new StackChildLayout(
                    _listPropertyProvider.GetStackOrientation()
                    );
            }

            _scrollView.Content = _childrenList.View;
            return Task.CompletedTask;
        }

        public void OnFirstDraw()
        {
            // Until this call the scroll view is built but not shown, and SelectIndex will not
            // scroll.
            base.Content = _scrollView;
        }

        public void Free()
        {
            
        }

        public void SetItemsSourceAndSelection(IEnumerable<object> items, int selection)
        {
            // Items are applied first so the cells exist when the selection is looked up.
            SetItemsSource(items);
            SelectIndex(selection);
        }

        /// <summary>
        /// Input is off for the whole flash, which is two 125 ms halves fading Background to
        /// Surface and back. The cell ends with AppTheme.Background as its color, which replaces
        /// any selection accent on it. The index must be a valid child index.
        /// </summary>
        public async Task AnimateClick(int index)
        {
            _appEnabling.SetEnabled(false);

            var cell = _childrenList.Children[index];

            await ColorToAnimation.ColorTo(
                self: cell, 
                fromColor: AppTheme.Background, 
                toColor: AppTheme.Surface, 
                callback: c => cell.BackgroundColor = c, 
                length: CLICK_ANIMATION_DURATION / 2, 
                easing: Easing.SinInOut);

            await ColorToAnimation.ColorTo(
                self: cell,
                fromColor: AppTheme.Surface,
                toColor: AppTheme.Background,
                callback: c => cell.BackgroundColor = c,
                length: CLICK_ANIMATION_DURATION / 2,
                easing: Easing.SinInOut);

            _appEnabling.SetEnabled(true);
        }

        public object GetItem(int index)
        {
            // ToArray copies the whole sequence on every call, and the index must be within the
            // item count.
            return _itemsSource.ToArray()[index];
        }
    }
}
