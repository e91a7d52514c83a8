/*
 * Draws pieces as lettered discs. DrawPieces draws the back buffer of the animation and then the
 * front one, each at its own alpha, placing every non-empty square through the orientation
 * transform and SquareOrigin. DrawPiece draws one piece filling a canvas of its own. Both go
 * through DrawPlaceholder, which skips codes outside 1..12.
 */
using AlienForms.Graphics.Animations.FrontBack;
using SolroRen.Graphics.Board;
using SolroRen.Graphics.Board.Util;
using SolroRen.UserInterface.Pieces;
using SkiaSharp;

namespace AlienForms.CustomControls.Board.PaintingPrimitives
{
    /// <summary>
    /// Pieces are drawn as placeholders: a disc in the side's colour with the piece's letter. Codes
    /// 1 to 12 are pawn, knight, bishop, rook, queen and king, white odd and black even.
    /// </summary>
    class PiecePainter
    {
        /// <summary>
        /// Indexed by (code - 1) / 2: code 7 gives index 3, a white 'R'; code 8 is the black one.
        /// </summary>
        private const string LETTERS = "PNBRQK";

        private static readonly SKColor WhiteSide = new SKColor(0xF2, 0xF2, 0xF2);
        private static readonly SKColor BlackSide = new SKColor(0x20, 0x20, 0x20);

        public bool DrawPieces(SKCanvas canvas, long now, float size, AnimationWithHistory<IBoardPieces, bool> pieces)
        {
            bool animating = pieces.GetBuffers(now, out var front, out var back);
            DrawAll(canvas, size, back);
            DrawAll(canvas, size, front);
            return animating;
        }

        private static void DrawAll(SKCanvas canvas, float size, AlphaObject<IBoardPieces, bool> pieces)
        {
            if (pieces.Data == null || pieces.Alpha <= 0)
                return;

            for (int square = 0; square < 64; square++)
            {
                int piece = pieces.Data.GetPiece(square);
                if (piece == 0)
                    continue;
                // The square is flipped for the buffer's orientation before its screen corner is
                // found.
                SKPoint origin = BoardMetrics.SquareOrigin(square.BoardReverseForBlackOrientation(pieces.Transform), size);
                DrawPlaceholder(canvas, piece, origin.X, origin.Y, size / 8, pieces.Alpha);
            }
        }

        /// <summary>
        /// Fills the canvas with the background and draws the piece over the whole width; a null
        /// piece leaves the canvas clear.
        /// </summary>
        public static void DrawPiece(SKCanvas canvas, IBackgroundedPiece piece, int widthPx)
        {
            if (piece == null)
            {
                canvas.Clear();
                return;
            }

            canvas.Clear(new SKColor(piece.Background.R, piece.Background.G, piece.Background.B, piece.Background.A));
            // The square size is the canvas width and alpha is 1, so the disc fills the canvas
            // fully opaque.
            DrawPlaceholder(canvas, piece.Piece, 0, 0, widthPx, 1f);
        }

        private static void DrawPlaceholder(SKCanvas canvas, int piece, float x, float y, float squareSize, float alpha)
        {
            if (piece < 1 || piece > 12)
                return;

            bool white = piece % 2 == 1;
            // The cast truncates: alpha 0.5 gives 127.
            byte a = (byte)(255 * alpha);
            float centerX = x + squareSize / 2;
            float centerY = y + squareSize / 2;

            // Rim and letter take the other side's colour so that they stand out against the disc.
            // The rim is stroked on the disc's own radius.
            using (var disc = new SKPaint { Style = SKPaintStyle.Fill, IsAntialias = true, Color = (white ? WhiteSide : BlackSide).WithAlpha(a) })
            using (var rim = new SKPaint { Style = SKPaintStyle.Stroke, IsAntialias = true, StrokeWidth = squareSize / 24, Color = (white ? BlackSide : WhiteSide).WithAlpha(a) })
            using (var letter = new SKPaint { IsAntialias = true, TextSize = squareSize / 2, TextAlign = SKTextAlign.Center, Color = (white ? BlackSide : WhiteSide).WithAlpha(a) })
            {
                // A radius of 0.4 of the square leaves a margin of 0.1 square on each side.
                canvas.DrawCircle(centerX, centerY, squareSize * 0.4f, disc);
                canvas.DrawCircle(centerX, centerY, squareSize * 0.4f, rim);
                // The baseline is shifted down by 0.35 of the text size to centre the letter
                // vertically.
                canvas.DrawText(LETTERS[(piece - 1) / 2].ToString(), centerX, centerY + letter.TextSize * 0.35f, letter);
            }
        }
    }
}
