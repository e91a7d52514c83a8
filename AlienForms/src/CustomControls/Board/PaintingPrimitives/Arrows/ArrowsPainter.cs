/*
 * Paints the board's arrows with SkiaSharp. DrawArrows takes the two buffers of an arrows
 * animation and hands back and then front to DrawAll. DrawAll colours each arrow from its code and
 * scales its alpha by the buffer's fade. DrawArrow turns one arrow code into screen points through
 * BoardMetrics.SquareOrigin, flipping squares for a board seen from Black's side, and fills one
 * seven-point outline.
 */
using System;
using AlienForms.Graphics.Animations.FrontBack;
using SolroRen.Graphics.Arrows;
using SolroRen.Graphics.Board;
using SolroRen.Graphics.Board.Util;
using SkiaSharp;

namespace AlienForms.CustomControls.Board.PaintingPrimitives.Arrows
{
    /// <summary>
    /// Draws each arrow from the centre of its start square to the centre of its end square, in
    /// the colour of its type.
    /// </summary>
    class ArrowsPainter
    {
        /// <summary>
        /// How opaque a fully shown arrow is, so the pieces under it stay visible.
        /// </summary>
        internal const float ARROW_OPACITY = 0.8f;

        public bool DrawArrows(SKCanvas canvas, long now, float size, AnimationWithHistory<IBoardArrows, bool> arrows)
        {
            // Back is drawn first so front lands on top of it; the returned flag is what
            // GetBuffers reports for time now.
            bool animating = arrows.GetBuffers(now, out var front, out var back);
            DrawAll(canvas, size, back);
            DrawAll(canvas, size, front);
            return animating;
        }

        private static void DrawAll(SKCanvas canvas, float size, AlphaObject<IBoardArrows, bool> arrows)
        {
            // A missing list or a fully faded buffer draws nothing, and no paint is created for
            // it.
            if (arrows.Data?.Arrows == null || arrows.Alpha <= 0)
                return;

            using (var paint = new SKPaint { Style = SKPaintStyle.Fill, IsAntialias = true })
            {
                ArrowList list = arrows.Data.Arrows;
                for (int i = 0; i < list.GetArrowsCount(); i++)
                {
                    ushort arrow = list.GetArrow(i);
                    // Example: buffer Alpha 0.5 gives 255 * 0.8 * 0.5 = 102. Transform is passed
                    // on as the lookingOnWhite flag.
                    paint.Color = new SKColor(arrow.ArrowR(), arrow.ArrowG(), arrow.ArrowB(), (byte)(255 * ARROW_OPACITY * arrows.Alpha));
                    DrawArrow(canvas, arrow, arrows.Transform, size, paint);
                }
            }
        }

        /// <summary>
        /// Draws one arrow as a single path (shaft and head), so a translucent colour is not
        /// doubled where they meet. Returns the middle of the shaft.
        /// </summary>
        internal static SKPoint DrawArrow(SKCanvas canvas, ushort arrow, bool lookingOnWhite, float size, SKPaint paint)
        {
            // Half a square (size / 16) moves each corner to its square's centre; with size 800,
            // squares are 100 px and centres sit 50 px in.
            float half = size / 16;
            SKPoint start = BoardMetrics.SquareOrigin(arrow.ArrowStartSquare().BoardReverseForBlackOrientation(lookingOnWhite), size) + new SKPoint(half, half);
            SKPoint end = BoardMetrics.SquareOrigin(arrow.ArrowEndSquare().BoardReverseForBlackOrientation(lookingOnWhite), size) + new SKPoint(half, half);

            float length = (float)Math.Sqrt((end.X - start.X) * (end.X - start.X) + (end.Y - start.Y) * (end.Y - start.Y));
            // Start and end on one square give zero length; returning here avoids dividing by it
            // below.
            if (length == 0)
                return start;

            float squareSize = size / 8;
            float shaft = squareSize * 0.09f;
            float head = squareSize * 0.25f;
            // The head is 45% of a square long but never longer than the arrow, so a very short
            // arrow is all head and headBase falls on start.
            float headLength = Math.Min(squareSize * 0.45f, length);
            // along is the unit direction and across is along turned a quarter turn; shaft and
            // head are half-widths along across.
            var along = new SKPoint((end.X - start.X) / length, (end.Y - start.Y) / length);
            var across = new SKPoint(-along.Y, along.X);
            SKPoint headBase = end - new SKPoint(along.X * headLength, along.Y * headLength);

            using (var path = new SKPath())
            {
                // The outline runs up one side of the shaft, out to one wing, to the tip, back by
                // the other wing and down the other side; with size 800 the shaft is 18 px wide
                // and the head 50 px.
                path.MoveTo(start + Scale(across, shaft));
                path.LineTo(headBase + Scale(across, shaft));
                path.LineTo(headBase + Scale(across, head));
                path.LineTo(end);
                path.LineTo(headBase - Scale(across, head));
                path.LineTo(headBase - Scale(across, shaft));
                path.LineTo(start - Scale(across, shaft));
                path.Close();
                canvas.DrawPath(path, paint);
            }

            // This is the middle of the shaft only, since the shaft ends at headBase.
            return new SKPoint((start.X + headBase.X) / 2, (start.Y + headBase.Y) / 2);
        }

        private static SKPoint Scale(SKPoint vector, float factor)
        {
            return new SKPoint(vector.X * factor, vector.Y * factor);
        }
    }
}
