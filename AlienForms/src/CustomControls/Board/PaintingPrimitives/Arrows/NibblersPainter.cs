/*
 * Paints the nibbler arrows of an animation. DrawNibblers takes the back and front buffers for the
 * given time and draws the back buffer first, so the front one lies on top, each at its own alpha.
 * Each arrow is drawn through ArrowsPainter and labelled at the midpoint it returns with the
 * percentage mapped from the arrow's type. The return value is the flag from GetBuffers.
 */
using AlienForms.Graphics.Animations.FrontBack;
using SolroRen.Graphics.Arrows;
using SolroRen.Graphics.Board;
using SolroRen.Graphics.Colors.Themes;
using SkiaSharp;

namespace AlienForms.CustomControls.Board.PaintingPrimitives.Arrows
{
    /// <summary>
    /// Nibbler arrows in the theme's nibbler colour, each labelled with the percentage its type
    /// stands for.
    /// </summary>
    class NibblersPainter
    {
        private readonly IArrowTheme<SKColor> _arrowTheme;

        public NibblersPainter(IArrowTheme<SKColor> arrowTheme)
        {
            _arrowTheme = arrowTheme;
        }

        public bool DrawNibblers(SKCanvas canvas, long now, float size, AnimationWithHistory<IBoardNibblers, bool> nibblers)
        {
            bool animating = nibblers.GetBuffers(now, out var front, out var back);
            DrawAll(canvas, size, back);
            DrawAll(canvas, size, front);
            return animating;
        }

        private void DrawAll(SKCanvas canvas, float size, AlphaObject<IBoardNibblers, bool> nibblers)
        {
            // Nothing is drawn for a missing buffer, a missing arrow list or a fully faded buffer.
            if (nibblers.Data?.Nibblers == null || nibblers.Alpha <= 0)
                return;

            SKColor arrowColor = _arrowTheme.Nibbler;
            SKColor textColor = _arrowTheme.NibblerText;
            using (var paint = new SKPaint { Style = SKPaintStyle.Fill, IsAntialias = true })
            using (var text = new SKPaint { IsAntialias = true, TextSize = size / 32, TextAlign = SKTextAlign.Center })
            {
                // Arrow alpha is the theme alpha scaled by ARROW_OPACITY and the buffer alpha.
                // Text gets only the buffer alpha: theme alpha 200 at buffer alpha 0.5 gives 100.
                paint.Color = arrowColor.WithAlpha((byte)(arrowColor.Alpha * ArrowsPainter.ARROW_OPACITY * nibblers.Alpha));
                text.Color = textColor.WithAlpha((byte)(textColor.Alpha * nibblers.Alpha));
                ArrowList list = nibblers.Data.Nibblers;
                for (int i = 0; i < list.GetArrowsCount(); i++)
                {
                    ushort nibbler = list.GetArrow(i);
                    SKPoint middle = ArrowsPainter.DrawArrow(canvas, nibbler, nibblers.Transform, size, paint);
                    string percentage = NibblerPercentageToArrowType.Get(nibbler.ArrowType()) + "%";
                    // Moving the baseline down by 0.35 of the text size centres the label
                    // vertically on the arrow's midpoint.
                    canvas.DrawText(percentage, middle.X, middle.Y + text.TextSize * 0.35f, text);
                }
            }
        }
    }
}
