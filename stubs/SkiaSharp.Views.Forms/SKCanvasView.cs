// Stand-in for SkiaSharp.Views.Forms (the package is not served): SKCanvasView paints into a real
// SKSurface the size of the view in device pixels, as the Android renderer does, and keeps it.
// Hooks for the device program (call them on the UI thread): GetLastFrame() gives a copy of the
// surface after the last paint (the surface lives on, so a paint that draws nothing keeps the
// previous frame); SendTouch delivers a press, move or release at a point in units inside the view.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKCanvasView : View
    {
        private SKSurface _surface;

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;
        public event EventHandler<SKTouchEventArgs> Touch;

        public bool EnableTouchEvents { get; set; }

        /// <summary>The size of the drawing surface in pixels.</summary>
        public SKSize CanvasSize { get; private set; }

        /// <summary>The last frame painted (the caller disposes it), or null before the first.</summary>
        public SKImage GetLastFrame()
        {
            return _surface?.Snapshot();
        }

        /// <summary>Paints again on the UI thread: at once when called there, else queued.</summary>
        public void InvalidateSurface()
        {
            if (Device.IsInvokeRequired)
                Device.BeginInvokeOnMainThread(Paint);
            else
                Paint();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }

        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            PaintSurface?.Invoke(this, e);
        }

        protected virtual void OnTouch(SKTouchEventArgs e)
        {
            Touch?.Invoke(this, e);
        }

        /// <summary>
        /// Delivers a touch at a point in units inside the view; the handler sees it in pixels.
        /// Returns whether the view handled it (when a press is not handled, no more of that touch
        /// should follow).
        /// </summary>
        public bool SendTouch(SKTouchAction action, Point location, long id = 0)
        {
            if (!EnableTouchEvents)
                return false;
            float scale = PixelScale();
            var e = new SKTouchEventArgs(id, action, new SKPoint((float)location.X * scale, (float)location.Y * scale),
                action != SKTouchAction.Released && action != SKTouchAction.Cancelled);
            OnTouch(e);
            return e.Handled;
        }

        private void Paint()
        {
            float scale = PixelScale();
            int width = (int)Math.Round(Width * scale);
            int height = (int)Math.Round(Height * scale);
            if (width <= 0 || height <= 0)
                return;
            var info = new SKImageInfo(width, height, SKImageInfo.PlatformColorType, SKAlphaType.Premul);
            if (_surface == null || CanvasSize.Width != width || CanvasSize.Height != height)
            {
                _surface?.Dispose();
                _surface = SKSurface.Create(info);
                CanvasSize = new SKSize(width, height);
            }
            OnPaintSurface(new SKPaintSurfaceEventArgs(_surface, info));
            _surface.Canvas.Flush();
        }

        private static float PixelScale()
        {
            return (float)Device.Info.ScalingFactor;
        }
    }

    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }
        public SKImageInfo Info { get; }
    }

    public enum SKTouchAction
    {
        Entered,
        Pressed,
        Moved,
        Released,
        Cancelled,
        Exited,
        WheelChanged
    }

    public class SKTouchEventArgs : EventArgs
    {
        public SKTouchEventArgs(long id, SKTouchAction type, SKPoint location, bool inContact)
        {
            Id = id;
            ActionType = type;
            Location = location;
            InContact = inContact;
        }

        public long Id { get; }
        public SKTouchAction ActionType { get; }
        /// <summary>In pixels, from the view's top left corner.</summary>
        public SKPoint Location { get; }
        public bool InContact { get; }
        public bool Handled { get; set; }
    }
}
