/*
 * Draws the animated footer. Each paint call clears the canvas to the theme background, maps it to
 * a unit square and advances the wave processor one step. It then fills each of the fifteen waves
 * as a closed shape. Wave colours are the footer theme's three wave colours at low alpha,
 * repeating every three waves. Free disposes the paints, so it belongs after the last Paint.
 */
using SolroRen.Graphics.Colors.Themes;
using SolroRen.Graphics.Colors.Themes.Factories;
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace AlienForms.CustomControls.MainFooter
{
    class MainFooterPainting
    {
        private const int NUM_WAVES = 15;

        private readonly SKColor _clrBackground;
        private readonly SKPaint[] _paintWaves;
        private readonly MainFooterWaveProcessor _waveProcessor;

        public MainFooterPainting(IThemeFactory<SKColor> themeFactory)
        {
            // Fifteen waves with two middle breaks, Y kept between -0.1 and 0.5, and each step
            // drawn from a 0.4-wide range centred on zero.
            this._waveProcessor = new MainFooterWaveProcessor(NUM_WAVES, 2, -0.1f, 0.5f, 0.4f);
            IMainFooterTheme<SKColor> theme = themeFactory.ThemeProvider.MainFooterTheme;
            this._clrBackground = themeFactory.ThemeProvider.DefaultTheme.Background;
            // Alpha 10 of 255 keeps each wave faint, so colour builds up where waves overlap.
            this._paintWaves = new SKPaint[] { new SKPaint { Color = new SKColor(theme.FirstWave.Red, theme.FirstWave.Green, theme.FirstWave.Blue, 10) },
                new SKPaint { Color = new SKColor(theme.SecondWave.Red, theme.SecondWave.Green, theme.SecondWave.Blue,10) },
                new SKPaint { Color = new SKColor(theme.ThirdWave.Red, theme.ThirdWave.Green, theme.ThirdWave.Blue,10) }  };
        }

        public void Paint(SKPaintSurfaceEventArgs e)
        {
            SKCanvas canvas = e.Surface.Canvas;
            canvas.Clear(this._clrBackground);
            MainFooterCanvasTransformer.Transform(canvas, e.Info.Width, e.Info.Height);
            this._waveProcessor.Process();
            for (int i = 0; i < NUM_WAVES; i++)
            {
                SKPoint[] wave = this._waveProcessor.GetWave(i);
                using SKPath path = new SKPath();
                // Six points make the shape: the bottom-left corner, the first wave point, a cubic
                // using the two middle points as controls and ending on the last wave point, then
                // the bottom-right corner; Close returns to the start.
                path.MoveTo(wave[0]);
                path.LineTo(wave[1]);
                path.CubicTo(wave[2], wave[3], wave[4]);
                path.LineTo(wave[5]);
                path.Close();
                canvas.DrawPath(path, this._paintWaves[i % this._paintWaves.Length]);
            }
        }

        public void Free()
        {
            for(int i=0; i < this._paintWaves.Length; i++)
            {
                _paintWaves[i].Dispose();
            }
        }
    }
}
