/*
 * Draws a game piece on a SkiaSharp canvas from the view's binding context: a new context
 * invalidates the canvas, and the resulting paint event hands the canvas and its pixel width to
 * PiecePainter.
 */
namespace AlienForms.CustomControls.Pieces
{
    using System;
    using AlienForms.CustomControls.Board;
    using AlienForms.CustomControls.Board.PaintingPrimitives;
    using SolroRen.UserInterface.Pieces;
    using SkiaSharp;
    using SkiaSharp.Views.Forms;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PieceView : ContentView
    {
        public PieceView()
        {
            this.InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Without invalidating, the canvas would keep showing the previous piece.
            this.pieceView.InvalidateSurface();
        }

        private void OnPaintSurface(System.Object sender, SKPaintSurfaceEventArgs e)
        {
            // e.Info.Width is in pixels.
            PiecePainter.DrawPiece(e.Surface.Canvas, this.BindingContext as IBackgroundedPiece, e.Info.Width);
        }
    }
}
