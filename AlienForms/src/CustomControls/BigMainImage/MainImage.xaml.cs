/*
 * Shows the main-screen image as a square the width of the screen, in pixels, with a gradient that
 * fades into the background color along its bottom strip. The image stream comes from
 * IMainPageImageChooser and is consumed inside the SkiaImageHelper constructor. Painting and
 * release follow the same flag-guarded pattern as AuthorView. SkiaVerticalGradientHelper is also
 * used by AuthorView.
 */
using System;
using System.Threading.Tasks;
using SolroRen.Misc;
using SolroRen.Services;
using SolroRen.ViewModels.Pages.MainScreen;
using AlienForms.CustomControls.Helpers;
using AlienForms.Graphics.Resolution;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace AlienForms.CustomControls.BigMainImage
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class MainImage : ContentView
    {
        private readonly SkiaVerticalGradientHelper _gradientPainter;
        private readonly SkiaImageHelper _imageHelper;
        private bool _isBusy;
        private bool _isReleased;



        public MainImage ()
        {
            float widthReal = Metrics.ScreenWidthPixels;
            float ratio = widthReal / Metrics.ScreenWidth;
            // Layout units are converted to pixels: with a ratio of 3, the strip is three times
            // the floating-button value, times 1.25.
            float gradientAreaHeight = Metrics.FloatingButtonHalfWidthPlusMarginFloat * ratio * 1.25f;

            
            using (var stream = IOC.Resolve<IMainPageImageChooser>().GetMainScreenImage())
            {
                // Width and height are both the screen width in pixels, so the image area is
                // square.
                _imageHelper = new SkiaImageHelper(stream, Metrics.ScreenWidthPixels, Metrics.ScreenWidthPixels);
            }

            _gradientPainter = new SkiaVerticalGradientHelper(widthReal, widthReal, gradientAreaHeight);
            
            
            InitializeComponent ();
        }





        public void Free()
        {
            _isReleased = true;
            Task.Run(async () =>
            {
                // The 250 ms delay before disposal matches AuthorView's ANIMATION_DURATION; Draw
                // is already disabled by _isReleased.
                await Task.Delay(250);
                _imageHelper.Free();
                _gradientPainter.Free();
            });
        }




        private void OnPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            Draw(e);
        }



        private void Draw(SKPaintSurfaceEventArgs e)
        {
            if (_isReleased || _isBusy)
                return;

           
            _isBusy=true;

            _imageHelper.Draw(e.Surface.Canvas);
            _gradientPainter.Draw(e.Surface.Canvas);          


            _isBusy = false;
        }
    }







    /// <summary>
    /// Fills the bottom strip of a width-by-height area with a vertical gradient that runs from the
    /// transparent theme background color to the opaque one; Free disposes the paint and shader.
    /// </summary>
    internal class SkiaVerticalGradientHelper : IFreeResources
    {
        private readonly SKPaint _paint;
        private readonly SKRect _rect;
        private readonly SKShader _shader;

        public SkiaVerticalGradientHelper (float width, float height, float gradientAreaHeight)
        {
            // For a height of 1080 and a gradient strip 300 tall, top is 780, and the gradient and
            // rectangle span y from 780 to 1080.
            float top = height - gradientAreaHeight;

            // The theme color components are scaled by 255 into bytes; only alpha differs, 0 at
            // the top and 255 at the bottom.
            var colors = new SKColor[]
            {
                new SKColor((byte)(Graphics.Themes.AppTheme.Background.R * 255), (byte)(Graphics.Themes.AppTheme.Background.G * 255), (byte)(Graphics.Themes.AppTheme.Background.B * 255), 0),
                new SKColor((byte)(Graphics.Themes.AppTheme.Background.R * 255), (byte)(Graphics.Themes.AppTheme.Background.G * 255), (byte)(Graphics.Themes.AppTheme.Background.B * 255), 255),
            };


           SKPoint startPoint = new SKPoint(0,top);
           SKPoint endPoint = new SKPoint(0,height);


           // Clamp mode keeps the end colors beyond the gradient line, though the rectangle drawn
           // covers exactly that span.
           _shader = SKShader.CreateLinearGradient(startPoint, endPoint, colors, null, SKShaderTileMode.Clamp);

                       

            _paint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Shader = _shader
            };

            // Full width; only the bottom strip is painted, so the image above it stays uncovered.
            _rect = new SKRect(0, top, width, height);
        }


        public void Free()
        {
            _paint.Dispose();
            _shader.Dispose();
        }

        public void Draw(SKCanvas canvas)
        {
            canvas.DrawRect(_rect, _paint);
        }
    }







}
