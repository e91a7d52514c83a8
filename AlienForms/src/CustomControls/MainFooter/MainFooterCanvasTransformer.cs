/*
 * Maps coordinates from -0.5 to 0.5 on each axis onto the whole canvas, with Y pointing up.
 */
using SkiaSharp;

namespace AlienForms.CustomControls.MainFooter
{
    class MainFooterCanvasTransformer
    {
        public static void Transform(SKCanvas canvas, int width, int height)
        {
            canvas.Translate(width / 2, height / 2);
            canvas.Scale(width, -height);
        }
    }
}
