/*
 * Packs arrows into a 16-bit value and resolves their colors from the theme. Bits 10-15 hold the
 * start square, bits 4-9 the end square and bits 0-3 the arrow type. The theme factory is resolved
 * once, when the class is first used, but each color lookup reads the factory's current theme
 * provider.
 */
using System.Drawing;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Services;

namespace SolroRen.Graphics.Arrows
{
    public static class ArrowPaint
    {
        static ArrowPaint()
        {
            _themeFactory = IOC.Resolve<IThemeFactory<Color>>();
        }

        private static readonly IThemeFactory<Color> _themeFactory;

        public static int ArrowStartSquare(this ushort arrow)
        {
            return arrow >> 10;
        }

        public static int ArrowEndSquare(this ushort arrow)
        {
            return arrow >> 4 & 63;
        }

        public static ArrowType ArrowType(this ushort arrow)
        {
            return (ArrowType)(arrow & 15);
        }

        public static byte ArrowR(this ushort arrow)
        {
            return ArrowColor(arrow).R;
        }

        public static byte ArrowG(this ushort arrow)
        {
            return ArrowColor(arrow).G;
        }

        public static byte ArrowB(this ushort arrow)
        {
            return ArrowColor(arrow).B;
        }

        /// <summary>
        /// Types with no theme entry fall back to purple.
        /// </summary>
        private static Color ArrowColor(this ushort arrow)
        {
            switch (ArrowType(arrow))
            {
                case Arrows.ArrowType.Green:
                    return _themeFactory.ThemeProvider.ArrowTheme.GreenArrow;
                case Arrows.ArrowType.Red:
                    return _themeFactory.ThemeProvider.ArrowTheme.RedArrow;
                case Arrows.ArrowType.LcTip:
                    return _themeFactory.ThemeProvider.ArrowTheme.LcTip;
                case Arrows.ArrowType.GameMove:
                    return _themeFactory.ThemeProvider.ArrowTheme.GameMove;
                case Arrows.ArrowType.Trick:
                    return _themeFactory.ThemeProvider.ArrowTheme.Trick;
                case Arrows.ArrowType.Strategy:
                    return _themeFactory.ThemeProvider.ArrowTheme.Strategy;
                case Arrows.ArrowType.Crossroads:
                    return _themeFactory.ThemeProvider.ArrowTheme.Crossroads;
                default:
                    return Color.Purple;
            }
        }

        /// <summary>
        /// The inputs are not masked: start and end must be 0-63 and the type 0-15, or their bits
        /// spill into the neighbouring fields. For example, start 12, end 28 and type 3 give 12288
        /// | 448 | 3 = 12739, which decodes back to 12, 28 and 3.
        /// </summary>
        public static ushort BuildArrow(int start, int end, ArrowType arrowType)
        {
            return (ushort)(start << 10 | end << 4 | (int)arrowType);
        }
    }
}
