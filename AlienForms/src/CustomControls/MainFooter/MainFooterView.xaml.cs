/*
 * Hosts the footer canvas and redraws it on a timer of about 60 Hz started by OnFirstDraw. Each
 * tick invalidates the surface, whose paint handler hands the frame to MainFooterPainting. Free
 * only sets a flag. The next tick that finds no paint in progress disposes the painting's
 * resources and stops the timer by returning false.
 */
using SolroRen.Graphics.Colors.Themes;
using SolroRen.UserInterface;
using SolroRen.Misc;
using SolroRen.Services;
using SkiaSharp.Views.Forms;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using SolroRen.Graphics.Colors.Themes.Factories;
using SkiaSharp;

namespace AlienForms.CustomControls.MainFooter
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainFooterView : ContentView, ISpecialControl, IFreeResources
    {
        private readonly MainFooterPainting _mainFooterPainting;
        private const int FRAMES_PER_SECOND = 60;
        private bool _isPainting;
        private bool _isReleased;

        public MainFooterView()
        {
            this._mainFooterPainting = new MainFooterPainting(IOC.Resolve<IThemeFactory<SKColor>>());
            InitializeComponent();
        }

        /// <summary>
        /// Returning true keeps the timer running. After Free, ticks keep coming while a paint is
        /// in progress, so the paints are not disposed mid-draw.
        /// </summary>
        private bool TimerHit()
        {
            if (_isReleased)
            {
                if (_isPainting)
                {
                    return true;
                }
                this._mainFooterPainting.Free();
                return false;
            }
            this.canvasView.InvalidateSurface();
            return true;
        }

        public void Free()
        {
            this._isReleased = true;
        }

        public void OnFirstDraw()
        {
            // 1/60 s is 166,666 ticks after the cast truncates.
            Device.StartTimer(new TimeSpan((long)((1.0/ FRAMES_PER_SECOND) * TimeSpan.TicksPerSecond)), this.TimerHit);
        }

        void OnPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            if(this._isPainting)
            {
                return;
            }
            this._isPainting = true;
            this._mainFooterPainting.Paint(e);
            this._isPainting = false;
        }

        public Task BackgroundInitializationAsync()
        {
            return Task.CompletedTask;
        }

    }
}
