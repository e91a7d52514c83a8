/*
 * Highlights the selected square. Draw takes the back and front selection buffers for the time and
 * paints the back one first, then the front one, each faded by its alpha, so two squares can show
 * during a change. The one fill paint is created on the first Draw, recoloured for each buffer and
 * disposed by Free.
 */
using AlienForms.Graphics.Animations.FrontBack;
using SolroRen.Graphics.Board;
using SolroRen.Graphics.Board.Util;
using SolroRen.Graphics.Colors.Themes.Board;
using SkiaSharp;

namespace AlienForms.CustomControls.Board.PaintingPrimitives
{
    /// <summary>
    /// Fills the selected square (none for -1) in the selection colour, the old selection fading
    /// out while the new one fades in.
    /// </summary>
    class SquareSelectionPainter
    {
        private readonly IBoardTheme<SKColor> _boardTheme;
        private SKPaint _paint;

        public SquareSelectionPainter(IBoardTheme<SKColor> boardTheme)
        {
            _boardTheme = boardTheme;
        }

        public bool Draw(SKCanvas canvas, long now, float size, AnimationWithHistory<IBoardSelection, bool> selection)
        {
            bool animating = selection.GetBuffers(now, out var front, out var back);
            if (_paint == null)
                _paint = new SKPaint { Style = SKPaintStyle.Fill };

            DrawSelection(canvas, size, back);
            DrawSelection(canvas, size, front);
            return animating;
        }

        private void DrawSelection(SKCanvas canvas, float size, AlphaObject<IBoardSelection, bool> selection)
        {
            // Any negative square means no selection. A missing or fully faded buffer also draws
            // nothing.
            if (selection.Data == null || selection.Data.SelectedSquare < 0 || selection.Alpha <= 0)
                return;

            SKColor color = _boardTheme.SelectionColor;
            // The theme alpha is scaled by the buffer alpha, so a buffer at 0.5 draws the colour
            // half as opaque.
            _paint.Color = color.WithAlpha((byte)(color.Alpha * selection.Alpha));
            // The square is flipped for the buffer's orientation before mapping it to screen.
            SKPoint origin = BoardMetrics.SquareOrigin(selection.Data.SelectedSquare.BoardReverseForBlackOrientation(selection.Transform), size);
            canvas.DrawRect(origin.X, origin.Y, size / 8, size / 8, _paint);
        }

        public void Free()
        {
            _paint?.Dispose();
            _paint = null;
        }
    }
}
