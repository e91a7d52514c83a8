/*
 * Shows a tile list as a vertically scrolling grid that is rebuilt whenever the bindable
 * ItemsSource changes. The change callback passes the new list to Repaint. Repaint lays the items
 * out row by row across Metrics.TilesPerRow equal-width columns, wrapping each in a TileView that
 * shares this view's shading box.
 */
using SolroRen.Navigation;
using SolroRen.UserInterface.Tiles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AlienForms.Graphics.Resolution;

namespace AlienForms.CustomControls.Tiles
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TileListView : ContentView
	{
		public static readonly BindableProperty ItemsSourceProperty =
			BindableProperty.Create("ItemsSource", typeof(object), typeof(TileListView),
				defaultBindingMode: BindingMode.OneWay, propertyChanged:OnItemsSourceChanged);

		/// <summary>
		/// Each TileView gets this when Repaint builds it, so set it through the constructor or
		/// SetShadingBox before ItemsSource changes.
		/// </summary>
		private IShadingBox _shadingBox;

		public ITileList ItemsSource
		{
			get => (ITileList) GetValue(ItemsSourceProperty); 
			set => SetValue(ItemsSourceProperty, value);
		}

		public TileListView()
		{
			
		}

		public void SetShadingBox(IShadingBox shadingBox)
		{
			_shadingBox = shadingBox;
		}

		public TileListView(IShadingBox shadingBox)
		{
			_shadingBox = shadingBox;
			InitializeComponent();
		}
	
		private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var _this = (TileListView) bindable;
			_this.ItemsSource = (ITileList) newValue;
			_this.Repaint();
		}

		void Repaint()
		{
			// A null source returns early and leaves the previously shown content in place.
			if (ItemsSource == null)
				return;
			var scrollView = new ScrollView()
			{
				Orientation = ScrollOrientation.Vertical
			};

			var grid = new Grid
			{
				Padding = 0,
				Margin = 0,
				ColumnSpacing = Metrics.TileColumnSpacing,
				RowSpacing = Metrics.TileRowSpacing
			};
			var tilesPerRow = Metrics.TilesPerRow;
			for (int i = 0; i < tilesPerRow; i++)
			{
				grid.ColumnDefinitions.Add(new ColumnDefinition{Width = new GridLength(1, GridUnitType.Star)});
			}

			var count = 0;
			foreach (var item in ItemsSource.Items)
			{
				// A new auto-height row starts at every multiple of tilesPerRow; with 3 per row,
				// items 0, 3 and 6 each open a row.
				if(count % tilesPerRow == 0) grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto});
				var tile = new TileView(item, _shadingBox);
				// With 3 tiles per row, item 4 lands in row 4/3 = 1, column 4%3 = 1.
				Grid.SetRow(tile, count/tilesPerRow);
				Grid.SetColumn(tile, count%tilesPerRow);
				grid.Children.Add(tile);
				count++;
			}

			scrollView.Content = grid;
			Content = scrollView;
		}
	}
}
