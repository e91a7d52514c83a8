/*
 * Shows one tile as a tappable view with a caption, a background box and a glyph icon taken from
 * the tile item. A tap runs a three-part animated commander. That commander combines the tile's
 * own commander with a fade flash and the shading-box button animations. The Figure and Paint
 * bindable properties forward each new value straight to the inner glyph view.
 */
using System;
using System.Threading.Tasks;
using SolroRen.Graphics.Glyphs;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.Animations;
using SolroRen.UserInterface.Tiles;
using AlienForms.Graphics.Resolution;
using AlienForms.Graphics.Themes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlienForms.CustomControls.Tiles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TileView : ContentView
    {
        /// <summary>
        /// Equals the two 125 ms fades in ClickAnimationAsync added together: 125 + 125 = 250.
        /// </summary>
        public const int ANIMATION_DURATION = 250;
        
        public static readonly BindableProperty FigureProperty = BindableProperty.Create(nameof(Figure), typeof(GlyphFigure), typeof(TileView), default(GlyphFigure), BindingMode.OneWay, null, OnFigurePropertyChanged);
        /// <summary>
        /// The constructor writes glyphView.Paint directly, not through this property. This
        /// property therefore stays at its TileIcon default until set, and its callback fires only
        /// on a change of value.
        /// </summary>
        public static readonly BindableProperty PaintProperty = BindableProperty.Create(nameof(Paint), typeof(AwesomeStyles), typeof(TileView), AwesomeStyles.TileIcon, BindingMode.OneWay, null, OnPaintPropertyChanged);

        public GlyphFigure Figure
        {
            get => (GlyphFigure) GetValue(FigureProperty);
            set => SetValue(FigureProperty, value);
        }

        public AwesomeStyles Paint
        {
            get => (AwesomeStyles) GetValue(PaintProperty);
            set => SetValue(PaintProperty, value);
        }

        /// <summary>
        /// Built once in the constructor and run on every tap.
        /// </summary>
        private readonly IAnimatedCommander _commander;
        private readonly IAppEnabling _appEnabling;

        /// <summary>
        /// The caption and icon are set once from the tile, so later changes to the tile's Text do
        /// not update the label. The icon style is Brand for brand tiles and TileIcon for all
        /// others.
        /// </summary>
        public TileView(ITileItem tile, IShadingBox shadingBox)
        {
            InitializeComponent();

            _appEnabling = IOC.Resolve<IAppEnabling>();
            
            // The tile becomes the binding context, but the caption, colour and glyph below are
            // copied once rather than bound.
            BindingContext = tile;
            lblText.Text = tile.Text;
            boxTile.BackgroundColor = AppTheme.Background;
            glyphView.Figure = tile.Glyph;
            // For example, a tile whose Category is Brand gets the Brand style, and every other
            // category gets TileIcon.
            glyphView.Paint = tile.Category == TileItemCategory.Brand ? AwesomeStyles.Brand : AwesomeStyles.TileIcon;

            var buttonAnimator = new ButtonAnimator(shadingBox);
            // Wraps the tile's commander, using the click flash and the button animator's prepare
            // and present methods as the three animation parts.
            _commander = new ThreePartsAnimationCommander(tile.Commander, ClickAnimationAsync, buttonAnimator.PreparePresentActionAsync, buttonAnimator.PresentAnimationAsync);
        }

        /// <summary>
        /// The cast holds because the property is registered with TileView as owner and
        /// AwesomeStyles as value type.
        /// </summary>
        private static void OnPaintPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((TileView) bindable).glyphView.Paint = (AwesomeStyles) newValue;
        }
        
        private static void OnFigurePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((TileView) bindable).glyphView.Figure = (GlyphFigure) newValue;
        }

        private async Task ClickAnimationAsync()
        {
            // App input is switched off for the whole flash. The box fades to 0.5 opacity in 125
            // ms and back to 0 in 125 ms. It is then hidden and input is switched back on.
            _appEnabling.SetEnabled(false);
            fadingBox.IsVisible = true;
            await fadingBox.FadeTo(.5, 125);
            await fadingBox.FadeTo(0, 125);
            fadingBox.IsVisible = false;
            _appEnabling.SetEnabled(true);
        }

        void OnTapped(object sender, System.EventArgs e)
        {
            // The returned task is not awaited, so the handler returns at once while the commander
            // runs on.
            _commander.ExecuteAsync();
        }
    }
}
