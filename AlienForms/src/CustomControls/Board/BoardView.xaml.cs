using SolroRen.Board;
using SolroRen.Graphics.Board.Util;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Services;
using SolroRen.UserInterface.Board;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlienForms.CustomControls.Board
{
    /// <summary>
    /// The chess board: BoardPainting draws the layers it is given, and a press on a square raises
    /// ClickEvent with that square (a1 = 0, as on a board seen from White's side).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardView : ContentView, IBoardView, IBoardSharing
    {
        private const int FRAMES_PER_SECOND = 60;
        private readonly BoardPainting _boardPainting;
        private bool _isReleased;
        private bool _timerRunning;

        public event BoardClickInfo ClickEvent;

        public BoardView()
        {
            var themeSK = IOC.Resolve<IThemeFactory<SKColor>>();
            _boardPainting = new BoardPainting(themeSK.ThemeProvider.DefaultBoardTheme, themeSK.ThemeProvider.ArrowTheme, IOC.Resolve<IContentSharing>());
            InitializeComponent();
        }

        public Task BackgroundInitializationAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Starts the redraw timer, also after Free: the board is drawn again in full.
        /// </summary>
        public void OnFirstDraw()
        {
            _isReleased = false;
            _boardPainting.Update();
            if (_timerRunning)
                return;
            _timerRunning = true;
            Device.StartTimer(new TimeSpan((long)((1.0 / FRAMES_PER_SECOND) * TimeSpan.TicksPerSecond)), TimerHit);
        }

        /// <summary>
        /// Each tick asks for a paint; BoardPainting paints only when something changed. After
        /// release, the timer waits for a paint in progress, then frees the painters and stops.
        /// </summary>
        private bool TimerHit()
        {
            if (_isReleased)
            {
                if (_boardPainting.IsPainting)
                    return true;
                _boardPainting.Free();
                _timerRunning = false;
                return false;
            }
            canvasView.InvalidateSurface();
            return true;
        }

        public void Free()
        {
            _isReleased = true;
            if (!_timerRunning)
                _boardPainting.Free();
        }

        public void Update(params object[] itemsToPaint)
        {
            _boardPainting.Update(itemsToPaint);
        }

        /// <summary>
        /// Shows the item as the whole diagram. The task is already complete, as callers wait on it
        /// on the UI thread.
        /// </summary>
        public Task PresentAsync(object item)
        {
            _boardPainting.Reset(item);
            return Task.CompletedTask;
        }

        public Task ShareBoardImage()
        {
            _boardPainting.ShareImage();
            Device.BeginInvokeOnMainThread(canvasView.InvalidateSurface);
            return Task.CompletedTask;
        }

        private void OnPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            _boardPainting.PaintBoard(e);
        }

        private void OnTouch(object sender, SKTouchEventArgs e)
        {
            if (e.ActionType != SKTouchAction.Pressed)
                return;
            e.Handled = true;

            float squareSize = _boardPainting.Size / 8;
            if (squareSize <= 0)
                return;
            int column = (int)(e.Location.X / squareSize);
            int row = (int)(e.Location.Y / squareSize);
            if (e.Location.X < 0 || e.Location.Y < 0 || column > 7 || row > 7)
                return;

            ClickEvent?.Invoke((8 * (7 - row) + column).BoardReverseForBlackOrientation(_boardPainting.LookingOnWhite));
        }
    }
}
