/*
 * Decodes an image stream once into a bitmap scaled to a fixed width and height, then draws it at
 * the canvas origin until Free is called, after which Draw does nothing.
 */
using System.IO;
using System.Threading.Tasks;
using SkiaSharp;

namespace AlienForms.CustomControls.Helpers
{
    internal class SkiaImageHelper
    {
        private readonly int _width;
        private readonly int _height;
        private SKBitmap _bitmap;

        private bool _isBusy = false;
        private bool _isReleased = false;

        public SkiaImageHelper(Stream stream, int width, int height)
        {
            _width = width;
            _height = height;
            // The full-size decoded bitmap is disposed right after resizing, so only the scaled
            // copy is kept.
            using (SKBitmap decoded = SKBitmap.Decode(stream))
                _bitmap = decoded.Resize(new SKImageInfo(_width, _height), SKFilterQuality.High);
        }

        public void Free()
        {
            _isReleased = true;
            // The flag stops new draws at once, while disposal waits 250 ms on a pool thread.
            Task.Run(async () =>
            {
                await Task.Delay(250);
                _bitmap.Dispose();
                _bitmap = null;
            });
        }

        public void Draw(SKCanvas canvas)
        {
            if (_isReleased || _isBusy || _bitmap == null)
                return;

            _isBusy = true;

            canvas.DrawBitmap(_bitmap, 0, 0);

            _isBusy = false;
        }
    }
}
