/*
 * Draws a full-width top image picked by ImageType onto a SkiaSharp canvas. Setting ImageType
 * fetches the image stream, decodes it, and resizes it to the screen width in pixels with a 16:9
 * height. It then invalidates the surface, so OnPaintSurface calls Draw. Free marks the view
 * released and disposes the bitmap after a short delay, so draws already running can finish first.
 */
using SolroRen.UserInterface.Images;
using SolroRen.Services;
using SolroRen.Util;
using SolroRen.Misc;
using AlienForms.Graphics.Resolution;
using SkiaSharp;
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlienForms.CustomControls.FullHdImage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TopImageView : ContentView, IFreeResources
    {
        public static readonly BindableProperty ImageTypeProperty
            = BindableProperty.Create(
                "ImageType",
                typeof(TopImageType),
                typeof(TopImageView),
                default(TopImageType),
                defaultBindingMode: BindingMode.OneTime,
                propertyChanged: OnImageTypePropertyChanged);

        private static void OnImageTypePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var self = (TopImageView)bindable;
            // The decoded bitmap is disposed once Resize has made the kept copy; on a
            // 1080-pixel-wide screen the result is 1080 by 607, since 1080 × 0.5625 = 607.5
            // truncates.
            var stream = TopImageStreamProvider.Get(IOC.Resolve<IResourcesProvider>(), (TopImageType)newValue);

            using (SKBitmap decoded = SKBitmap.Decode(stream))
                self._bitmap = decoded
                    .Resize(new SKImageInfo(Metrics.ScreenWidthPixels, (int)(Metrics.ScreenWidthPixels * HD_RATIO)), SKFilterQuality.High);

            self.canvasView.InvalidateSurface();
        }

        public TopImageType ImageType
        {
            set { SetValue(ImageTypeProperty, value); }
            get { return (TopImageType)GetValue(ImageTypeProperty); }
        }

        /// <summary>
        /// 9/16, the height of a 16:9 image as a fraction of its width.
        /// </summary>
        private const float HD_RATIO = 0.5625f;

        SKBitmap _bitmap;
        bool _isBusy;
        bool _isReleased;

        public TopImageView()
        {
            InitializeComponent();

            // The requested size is in layout units, while the bitmap is sized in physical pixels.
            WidthRequest = Metrics.ScreenWidth;
            HeightRequest = Metrics.ScreenWidth * HD_RATIO;
        }

        public void Free()
        {
            // Set first so Draw stops drawing before the delayed dispose below runs.
            _isReleased = true;

            Task.Run(async () =>
            {
                //wait Draw calls exit
                await Task.Delay(250);
                _bitmap?.Dispose();
            });
        }

        public void Draw(SKCanvas canvas)
        {
            if (_isReleased) return;

            if (_bitmap == null) return;

            // Skips a draw that starts while another is still in progress.
            if (_isBusy) return;

            _isBusy = true;
            canvas.DrawBitmap(_bitmap, 0, 0);
            _isBusy = false;
        }

        private void OnPaintSurface(object sender, SkiaSharp.Views.Forms.SKPaintSurfaceEventArgs e)
        {
            Draw(e.Surface.Canvas);
        }
    }
}
