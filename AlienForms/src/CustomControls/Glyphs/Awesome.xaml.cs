/*
 * Draws a glyph figure into absLayout in a chosen style, using a style provider resolved from the
 * IOC container once at construction. Changing Figure or Paint through its bindable property
 * triggers Repaint. Repaint clears the layout and rebuilds it from the current pair via
 * GlyphLabels.SetGlyph. Nothing is drawn until one of the two properties changes from its default.
 */
using System.CodeDom.Compiler;
using SolroRen.Graphics.Glyphs;
using SolroRen.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlienForms.CustomControls.Glyphs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Awesome : ContentView
    {
        private readonly IGlyphStyleProvider _glyphStyleProvider;

        /// <summary>
        /// Bindable so Figure can be set from XAML or bindings. The callback fires only when the
        /// value actually changes, so assigning default(GlyphFigure) to a new control does not
        /// repaint.
        /// </summary>
        public static readonly BindableProperty FigureProperty =
            BindableProperty.Create(nameof(Figure), typeof(GlyphFigure), typeof(Awesome), default(GlyphFigure),
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    var control = (Awesome)bindable;
                    control.Figure = (GlyphFigure)newValue;
                    control.Repaint();
                });

        /// <summary>
        /// Defaults to AwesomeStyles.Navigation, so a control that only sets Figure is painted in
        /// that style.
        /// </summary>
        public static readonly BindableProperty PaintProperty =
            BindableProperty.Create(nameof(Paint), typeof(AwesomeStyles), typeof(Awesome), AwesomeStyles.Navigation,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    var control = (Awesome)bindable;
                    control.Paint = (AwesomeStyles)newValue;
                    control.Repaint();
                });

        /// <summary>
        /// Defined glyph, which is going to be style applied and added to the layout.
        /// </summary>
        public GlyphFigure Figure
        {
            get => (GlyphFigure)GetValue(FigureProperty);
            set => SetValue(FigureProperty, value);
        }

        /// <summary>
        /// The style, which going to be applied to the <see cref="Figure"/> glyphs.
        /// </summary>
        public AwesomeStyles Paint
        {
            get => (AwesomeStyles)GetValue(PaintProperty);
            set => SetValue(PaintProperty, value);
        }

        public Awesome()
        {
            _glyphStyleProvider = IOC.Resolve<IGlyphStyleProvider>();

            InitializeComponent();
        }

        private void Repaint()
        {
            if (_glyphStyleProvider == null)
                return;

            // Clearing first leaves the layout holding only what SetGlyph builds for the current
            // Figure and Paint.
            absLayout.Children.Clear();
            GlyphLabels.SetGlyph(absLayout, _glyphStyleProvider, Paint, Figure);
        }
    }
}
