/*
 * Draws a two-pawn position with a green arrow on a live board view inside an Android activity,
 * then checks the rendered pixels and touch handling, first with White at the bottom and then with
 * Black. The activity's OnCreate starts Forms and the container, builds the themes and puts the
 * board on the page, leaving the board and themes in static fields for the test to read. Every
 * view call goes through OnUi, which runs it on the main thread and waits for the result.
 * FrameWhenFaded polls the canvas's frames until a piece has faded in, and At turns a square into
 * the pixel the test samples or touches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using AlienForms.CustomControls.Board;
using Android.OS;
using AndroidDevice;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using SolroRen.Graphics.Arrows;
using SolroRen.Graphics.Board.Implementations;
using SolroRen.Graphics.Colors.Palettes;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

// The app's container and the Forms platform are static: tests that start them must not overlap.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class BoardViewTests
    {
        /// <summary>
        /// Squares are numbered from a1 = 0 across each rank, so E2 = 1 * 8 + 4 = 12, A3 = 2 * 8 =
        /// 16 and E7 = 6 * 8 + 4 = 52.
        /// </summary>
        const int E2 = 12, E3 = 20, E4 = 28, E7 = 52, A3 = 16;
        const float SquarePx = 120; // a 320-unit board at density 3

        /// <summary>
        /// Static because the activity is created by the phone rather than by the test: OnCreate
        /// fills these fields and the test reads them afterwards.
        /// </summary>
        static IThemeFactory<SKColor> _skTheme;
        static IThemeFactory<System.Drawing.Color> _theme;
        static BoardView _board;

        /// <summary>
        /// Started by the test through Phone.Start(typeof(BoardActivity)).
        /// </summary>
        public class BoardActivity : FormsAppCompatActivity
        {
            protected override void OnCreate(Bundle savedInstanceState)
            {
                // Forms.Init has to run before any Forms view or application object is built
                // further down.
                Forms.Init(this, savedInstanceState);
                // Resets the container, so the registrations below are the ones this run sees.
                IOC.Init();
                _skTheme = new DefaultThemeFactory<SKColor>(new ColorPaletteFactory(), c => new SKColor(c.R, c.G, c.B, c.A));
                _theme = new DefaultThemeFactory<System.Drawing.Color>(new ColorPaletteFactory(), c => c);
                _skTheme.SetTheme(0);
                _theme.SetTheme(0);
                IOC.RegisterInstance(_skTheme);
                IOC.RegisterInstance(_theme);
                // A null content-sharing service is registered, so any code that resolves it gets
                // null.
                IOC.RegisterInstance<IContentSharing>(null);
                // A fixed 320 by 320 request with Start options keeps the view from stretching to
                // the page, which the 960-pixel width check and SquarePx depend on.
                _board = new BoardView { WidthRequest = 320, HeightRequest = 320, HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Start };
                LoadApplication(new Application { MainPage = new ContentPage { Content = _board } });
            }
        }

        /// <summary>
        /// ArrowPaint takes its colours from the first container it meets, for the whole run; a
        /// themed one is given to it before any test can register an unthemed one.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void ThemeArrowPaint()
        {
            // The container is reset here as well, so that the theme registered next is the only
            // one present when ArrowPaint first runs.
            IOC.Init();
            var theme = new DefaultThemeFactory<System.Drawing.Color>(new ColorPaletteFactory(), c => c);
            theme.SetTheme(0);
            IOC.RegisterInstance<IThemeFactory<System.Drawing.Color>>(theme);
            // Building one green arrow and calling ArrowR on it makes ArrowPaint meet this themed
            // container now, before any test runs.
            ArrowPaint.BuildArrow(0, 0, ArrowType.Green).ArrowR();
        }

        // The last frame once the white piece at the given pixel has faded in and the frames have settled
        // (ten seconds at most).
        static SKBitmap FrameWhenFaded(SKCanvasView canvas, (int X, int Y) piece)
        {
            // Holds the previous frame's bytes; it stays null until the second poll, so a match
            // needs at least two frames.
            byte[] previous = null;
            for (int i = 0; ; i++)
            {
                Thread.Sleep(100);
                var bitmap = OnUi(() => { using var image = canvas.GetLastFrame(); return SKBitmap.FromImage(image); });
                var bytes = bitmap.Bytes;
                // && binds tighter than ||, so the loop ends either on the 101st poll (about ten
                // seconds) or once the piece pixel is bright enough and the frame matches the one
                // before it. The bitmap it returns belongs to the caller.
                if (i == 100 || bitmap.GetPixel(piece.X, piece.Y).Red >= 0xEF && previous != null && bytes.AsSpan().SequenceEqual(previous))
                    return bitmap;
                previous = bytes;
                // Every frame that is not returned is disposed here, after its bytes have been
                // kept for the next comparison.
                bitmap.Dispose();
            }
        }

        /// <summary>
        /// Runs func on the main thread and blocks the test thread until it finishes. An exception
        /// thrown on the main thread is rethrown from .Result, wrapped in an AggregateException,
        /// and a call that takes longer than ten seconds throws TimeoutException.
        /// </summary>
        static T OnUi<T>(Func<T> func)
        {
            var done = new TaskCompletionSource<T>();
            Device.BeginInvokeOnMainThread(() =>
            {
                try { done.SetResult(func()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task.Wait(TimeSpan.FromSeconds(10)) ? done.Task.Result : throw new TimeoutException();
        }

        /// <summary>Pixel centre of a board square, plus an offset in squares.</summary>
        static (int X, int Y) At(int square, bool lookingOnWhite, float dx = 0)
        {
            // Seen from Black the board is rotated half a turn, so square n is drawn where square
            // 63 - n would be.
            int s = lookingOnWhite ? square : 63 - square;
            // Example: E2 seen from White with dx 0.3 gives x = (4 + 0.5 + 0.3) * 120 = 576 and y
            // = (7 - 1 + 0.5) * 120 = 780. Seen from Black, s = 51, so x = (3.8) * 120 = 456 and y
            // = (7 - 6 + 0.5) * 120 = 180.
            return ((int)((s % 8 + 0.5f + dx) * SquarePx), (int)((7 - s / 8 + 0.5f) * SquarePx));
        }

        /// <summary>
        /// Each channel may differ by up to 3 to allow for rounding when colours are blended. Alpha
        /// is not compared.
        /// </summary>
        static void AssertColor(SKColor expected, SKColor actual)
        {
            Assert.True(Math.Abs(expected.Red - actual.Red) <= 3 && Math.Abs(expected.Green - actual.Green) <= 3 && Math.Abs(expected.Blue - actual.Blue) <= 3,
                $"expected {expected}, got {actual}");
        }

        [Fact]
        public void PaintsPositionAndArrowAndMapsTouchesInBothOrientations()
        {
            // The phone keeps its data in a fresh random temp folder, and no engine path is given.
            using var phone = new Phone(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), enginePath: null);
            phone.Start(typeof(BoardActivity));
            var clicks = new List<int>();
            // Each click on the board adds the square number it maps to.
            _board.ClickEvent += clicks.Add;
            var canvas = OnUi(() => (SKCanvasView)_board.Content);
            // The first draw is started by hand before any Update call.
            OnUi(() => { _board.OnFirstDraw(); return 0; });

            var board = _skTheme.ThemeProvider.DefaultBoardTheme;
            var green = _theme.ThemeProvider.ArrowTheme.GreenArrow;
            // The expected pixel is 204/255 (80%) of the arrow's colour plus 51/255 (20%) of the
            // dark square's, channel by channel, because the arrow crosses E3 and E3 is a dark
            // square.
            var arrowOverDark = new SKColor((byte)((green.R * 204 + board.DarkSquare.Red * 51) / 255),
                (byte)((green.G * 204 + board.DarkSquare.Green * 51) / 255), (byte)((green.B * 204 + board.DarkSquare.Blue * 51) / 255));
            var start = new int[64];
            start[E2] = 1; // white pawn
            start[E7] = 2; // black pawn

            foreach (bool white in new[] { true, false })
            {
                _board.Update(BoardOrientation.FromBoolean(white), new BoardPieces(start), new BoardArrows(new ArrowList(E2, E4, ArrowType.Green)));
                // The sampled pixel is 0.3 of a square to the right of the pawn's centre, and the
                // board is sampled only after the new frames stop changing.
                using var bitmap = FrameWhenFaded(canvas, At(E2, white, 0.3f));
                Assert.Equal(960, bitmap.Width);

                var p = At(E2, white, 0.3f);
                AssertColor(new SKColor(0xF2, 0xF2, 0xF2), bitmap.GetPixel(p.X, p.Y));
                p = At(E7, white, 0.3f);
                AssertColor(new SKColor(0x20, 0x20, 0x20), bitmap.GetPixel(p.X, p.Y));
                // A3 holds no piece and no arrow, so it must show the bare dark square.
                p = At(A3, white);
                AssertColor(board.DarkSquare, bitmap.GetPixel(p.X, p.Y));
                p = At(E3, white);
                AssertColor(arrowOverDark, bitmap.GetPixel(p.X, p.Y));

                clicks.Clear();
                p = At(E2, white);
                // Touches are given in Forms units, which is pixels divided by the density of 3.
                // Both touches must map back to the same square numbers whatever the orientation.
                OnUi(() => canvas.SendTouch(SKTouchAction.Pressed, new Point(p.X / 3.0, p.Y / 3.0)));
                p = At(A3, white);
                OnUi(() => canvas.SendTouch(SKTouchAction.Pressed, new Point(p.X / 3.0, p.Y / 3.0)));
                Assert.Equal(new[] { E2, A3 }, clicks);
            }

            // Turning the board alone shows what is already drawn from the other side.
            _board.Update(BoardOrientation.White);
            // The loop ended with Black at the bottom, so this only turns the board back to White
            // without passing new pieces.
            using (var turned = FrameWhenFaded(canvas, At(E2, true, 0.3f)))
            {
                var e2 = At(E2, true, 0.3f);
                AssertColor(new SKColor(0xF2, 0xF2, 0xF2), turned.GetPixel(e2.X, e2.Y));
            }
            // Any error the phone recorded during the run fails the test, even if every pixel
            // check passed.
            Assert.Empty(phone.Errors);
        }
    }
}
