/*
 * Draws a 16:9 author portrait onto a Skia canvas with a background-colored gradient over its
 * lower edge, and animates a link button. The constructor loads the portrait and builds both Skia
 * helpers before InitializeComponent, then sizes the canvas in layout units. Each paint event
 * calls Draw, which the _isReleased and _isBusy flags can cancel. Free raises _isReleased at once,
 * so later paints draw nothing, and disposes the helpers only after ANIMATION_DURATION. A click
 * disables the app, flashes the button color and re-enables it, as one step of the composed link
 * command.
 */
using System;
using System.Threading.Tasks;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.Animations;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.Util;
using AlienForms.CustomControls.BigMainImage;
using AlienForms.CustomControls.Helpers;
using AlienForms.Graphics.Animations;
using AlienForms.Graphics.Resolution;
using AlienForms.Graphics.Themes;
using SolroRen.Misc;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace AlienForms.CustomControls.Author
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AuthorView : ContentView, IFreeResources
    {
        private const int ANIMATION_DURATION = 250;
        /// <summary>
        /// 9/16, the height-to-width ratio of a 16:9 frame; a 1080 px wide screen gives a portrait
        /// 607.5 px tall, cast to 607 for the image helper.
        /// </summary>
        private const float HD_RATIO = 0.5625f;



        private readonly SkiaVerticalGradientHelper _gradientPainter;
        private readonly SkiaImageHelper _imageHelper;
        private readonly IAppEnabling _appEnabling;
        private readonly IAnimatedCommander _animatedCommander;
        
        private bool _isBusy;
        private bool _isReleased;


        public AuthorView (IShadingBox shadingBox)
        {
            float widthReal = Metrics.ScreenWidthPixels;
            float heightReal = widthReal * HD_RATIO;
            // Pixels per layout unit: 1080 px over a width of 360 units gives 3, which converts
            // the floating-button size into pixels for the gradient strip.
            float ratio = widthReal / Metrics.ScreenWidth;
            float gradientAreaHeight = Metrics.FloatingButtonHalfWidthPlusMarginFloat * ratio * 1.25f;


            // The stream is disposed when this block ends, so SkiaImageHelper must take everything
            // it needs from it inside its constructor.
            using (var stream = IOC.Resolve<IResourcesProvider>().ProvideImage("Author.Portrait.jpg"))
            {
                _imageHelper = new SkiaImageHelper(stream, (int)widthReal, (int)heightReal);
            }

            _gradientPainter = new SkiaVerticalGradientHelper(widthReal, heightReal, gradientAreaHeight);

            
            InitializeComponent();

    
            // The canvas is sized in layout units while the helpers work in pixels; both cover the
            // same full-width 16:9 area.
            canvasView.WidthRequest = Metrics.ScreenWidth;
            canvasView.HeightRequest = Metrics.ScreenWidth*HD_RATIO;




            //animation of the link button
            ButtonAnimator animator = new ButtonAnimator(shadingBox);
            
            ICommander commander = new SimpleCommanderForLink("https://profile.example/author");
            // Wraps the link-opening commander with the click animation and the ButtonAnimator's
            // prepare and present steps; ThreePartsAnimationCommander decides how they are
            // sequenced.
            _animatedCommander = new ThreePartsAnimationCommander (commander, ClickAnimationAsync, animator.PreparePresentActionAsync, animator.PresentAnimationAsync);



            _appEnabling = IOC.Resolve<IAppEnabling>();
          

        }



        public void Free()
        {
            _isReleased = true;
            // The helpers are disposed 250 ms later on a background task; because _isReleased is
            // already set, Draw returns early and never touches disposed Skia objects.
            Task.Run(async () =>
            {
                await Task.Delay(ANIMATION_DURATION);
                _imageHelper.Free();
                _gradientPainter.Free();
            });
        }



        private void OnPaintSurface(object sender, SkiaSharp.Views.Forms.SKPaintSurfaceEventArgs e)
        {
            Draw(e);
        }



        private void Draw(SkiaSharp.Views.Forms.SKPaintSurfaceEventArgs e)
        {
            // A paint that arrives after Free, or while another Draw is still running, is skipped
            // rather than queued.
            if (_isReleased || _isBusy)
                return;


            _isBusy = true;
            
            _imageHelper.Draw(e.Surface.Canvas);
            _gradientPainter.Draw(e.Surface.Canvas);


            _isBusy = false;
        }


        private void OnClick(object sender, EventArgs e)
        {
            // The returned task is not awaited, so the handler returns immediately.
            _animatedCommander.ExecuteAsync();
        }

        /// <summary>
        /// Two 125 ms color steps, Primary to PrimaryVariant and back, take 250 ms in total, with
        /// the app disabled until both have finished.
        /// </summary>
        protected async Task ClickAnimationAsync()
        {
            _appEnabling.SetEnabled(false);
            await ColorToAnimation.ColorTo (btnLink, Graphics.Themes.AppTheme.Primary, Graphics.Themes.AppTheme.PrimaryVariant, c => btnLink.BackgroundColor = c, 125, Easing.SinInOut);
            await ColorToAnimation.ColorTo (btnLink, Graphics.Themes.AppTheme.PrimaryVariant, Graphics.Themes.AppTheme.Primary, c => btnLink.BackgroundColor = c, 125, Easing.SinInOut);
            _appEnabling.SetEnabled(true);                    
        }

    }

}
