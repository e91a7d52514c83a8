/*
 * Paints the empty board: it clears to the theme background, then fills the 64 squares in light or
 * dark. The two paints are built on the first Draw and kept until Free disposes them; a Draw after
 * Free builds them again.
 */
using SolroRen.Graphics.Colors.Themes.Board;
using SkiaSharp;

namespace AlienForms.CustomControls.Board.PaintingPrimitives
{
    /// <summary>
    /// The 64 squares in the theme's light and dark colours; a1 is dark.
    /// </summary>
    class EmptyBoard
    {
        private readonly IBoardTheme<SKColor> _boardTheme;
        private SKPaint _light;
        private SKPaint _dark;

        public EmptyBoard(IBoardTheme<SKColor> boardTheme)
        {
            _boardTheme = boardTheme;
        }

        /// <summary>
        /// Never animates, so it returns false.
        /// </summary>
        public bool Draw(SKCanvas canvas, BoardMetrics boardMetrics)
        {
            // Both paints are created and freed together, so testing one is enough.
            if (_light == null)
            {
                _light = new SKPaint { Style = SKPaintStyle.Fill, Color = _boardTheme.LightSquare };
                _dark = new SKPaint { Style = SKPaintStyle.Fill, Color = _boardTheme.DarkSquare };
            }

            canvas.Clear(_boardTheme.Background);
            float squareSize = boardMetrics.SquareSize;
            for (int square = 0; square < 64; square++)
            {
                // No orientation flip is needed. Turning the board maps square s to 63 - s, and
                // file plus rank becomes 14 minus the old sum, which keeps its parity.
                SKPoint origin = BoardMetrics.SquareOrigin(square, boardMetrics.Size);
                // Even file plus rank is dark: b1 (square 1) gives 1, which is light.
                bool dark = (square % 8 + square / 8) % 2 == 0;
                canvas.DrawRect(origin.X, origin.Y, squareSize, squareSize, dark ? _dark : _light);
            }
            return false;
        }

        public void Free()
        {
            _light?.Dispose();
            _dark?.Dispose();
            _light = null;
            _dark = null;
        }
    }
}
