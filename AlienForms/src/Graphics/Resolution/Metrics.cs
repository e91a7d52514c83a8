/*
 * Supplies the app's layout sizes in points and pixels, all read from one resolution provider that
 * the static constructor takes from the IOC container. Most members pass a provider value straight
 * through, sometimes widened to double or float. The rest derive a size from it: the tile chain
 * runs from TileTextWidth to TileWithFrameWidth to TileWidth. Each Thickness member builds a fresh
 * value on every read. Nothing is cached except the provider itself, so every read reflects
 * whatever the provider reports at that moment.
 */
using SolroRen.Graphics.Resolution;
using SolroRen.Services;
using Xamarin.Forms;

namespace AlienForms.Graphics.Resolution
{
	public class Metrics
	{
		private static readonly IResolutionProvider _provider;

		/// <summary>
		/// Runs once, before the first use of any member, so the provider must already be
		/// registered in the IOC container by then. If the resolve call throws, every later access
		/// to this type throws TypeInitializationException.
		/// </summary>
		static Metrics()
		{
			_provider = IOC.Resolve<IResolutionProvider>();		
		
		}

		public static int TilesPerRow => 4;

		public static int ScreenWidth => _provider.WidthPoints;
		public static double ScreenWidthDouble => _provider.WidthPointsF;
		public static int ScreenWidthPixels => _provider.WidthPixels;

		public static int ToolbarHeight => _provider.ToolbarHeightPoints;
		/// <summary>
		/// The footer is the same height as the toolbar, widened to double.
		/// </summary>
		public static double MainFooterHeight => _provider.ToolbarHeightPoints; 
		public static double ToolbarHeightDouble => _provider.ToolbarHeightPointsF;
		public static int ToolbarButtonOffset => _provider.ToolbarButtonOffsetPoints;

		public static int DefaultPadding => _provider.DefaultMarginPoints;

		/// <summary>
		/// Takes half a margin off the framed width. The margin is integral, so the halving
		/// truncates: a margin of 11 subtracts 5.
		/// </summary>
		public static double TileWidth => TileWithFrameWidth - (_provider.DefaultMarginPoints / 2);
		public static double TileHeight => TileWidth;

		/// <summary>
		/// A tile with its frame is half of one text column, and the framed height is made equal to
		/// this width.
		/// </summary>
		public static double TileWithFrameWidth => TileTextWidth * 0.5;
		public static double TileWithFrameHeight => TileWithFrameWidth;

		/// <summary>
		/// All operands are integral, so the division truncates before the widening to double. With
		/// width 400 and margin 10: (400 - 20) / 4 = 95, the framed width is 47.5 and the tile
		/// width is 47.5 - 5 = 42.5. A width of 401 also gives 95.
		/// </summary>
		public static double TileTextWidth => (_provider.WidthPoints - (2 * _provider.DefaultMarginPoints)) / TilesPerRow;
		public static double TileColumnSpacing => 0;
		public static double TileRowSpacing => DefaultPadding;

		public static double PlanInfoColumnSize => _provider.WidthPoints * 0.25;

		/// <summary>
		/// Uses one sixteenth of the screen width on every side; a width of 400 gives 25.
		/// </summary>
		public static Thickness MarginSplash => new Thickness(_provider.WidthPoints * 0.0625);

		public static double DefaultPaddingDouble => _provider.DefaultMarginPointsF;
		public static Thickness DefaultPaddingThickness => new Thickness(_provider.DefaultMarginPoints);
		public static Thickness DefaultPaddingThicknessLR => new Thickness(_provider.DefaultMarginPoints, 0,_provider.DefaultMarginPoints,0);
		public static Thickness DefaultPaddingThicknessL => new Thickness(_provider.DefaultMarginPoints, 0, 0, 0);
		public static Thickness DefaultPaddingThicknessLTR => new Thickness(_provider.DefaultMarginPoints,_provider.DefaultMarginPoints,_provider.DefaultMarginPoints,0);
		public static Thickness DefaultPaddingThicknessT => new Thickness(0, _provider.DefaultMarginPoints,0,0);
		public static Thickness DefaultPaddingThicknessB => new Thickness(0, 0, 0, _provider.DefaultMarginPoints);
		public static Thickness DefaultPaddingThicknessTB => new Thickness(0, _provider.DefaultMarginPoints, 0, _provider.DefaultMarginPoints);
		public static Thickness DefaultPaddingThicknessTBR => new Thickness(0, _provider.DefaultMarginPoints, _provider.DefaultMarginPoints, _provider.DefaultMarginPoints);
		public static Thickness DefaultPaddingThicknessLBR => new Thickness(_provider.DefaultMarginPoints, 0, _provider.DefaultMarginPoints, _provider.DefaultMarginPoints);
		/// <summary>
		/// The bottom edge adds the toolbar height less its Y start to the margin. With margin 10,
		/// toolbar 56 and start 6, the bottom is 60 and the left and right are 10.
		/// </summary>
		public static Thickness DefaultPaddingThicknessLBBBR => new Thickness(_provider.DefaultMarginPoints, 0, _provider.DefaultMarginPoints, _provider.DefaultMarginPoints + _provider.ToolbarHeightPoints - _provider.ToolbarYStartPoints);
		public static Thickness DefaultPaddingThicknessLTBBBR => new Thickness(_provider.DefaultMarginPoints, _provider.DefaultMarginPoints, _provider.DefaultMarginPoints, _provider.DefaultMarginPoints + _provider.ToolbarHeightPoints - _provider.ToolbarYStartPoints);

		public static Thickness DefaultPaddingHalfThickness => new Thickness(_provider.DefaultMarginPointsHalf);
		/// <summary>
		/// A quarter margin is the half margin halved again.
		/// </summary>
		public static Thickness DefaultPaddingQuarterThickness => new Thickness(_provider.DefaultMarginPointsHalf / 2);

		public static double FloatingButtonWidth => _provider.FloatingButtonPoints;
		public static double FloatingButtonHalfWidth => _provider.FloatingButtonPoints / 2;
		/// <summary>
		/// Dividing by 2F keeps the fractional half, whereas the expression on the next line
		/// divides by 2 before adding the margin.
		/// </summary>
		public static float FloatingButtonHalfWidthFloat => _provider.FloatingButtonPoints / 2F;
		public static float FloatingButtonHalfWidthPlusMarginFloat => (float)((_provider.FloatingButtonPoints / 2) + _provider.DefaultMarginPointsF);
		public static double FloatingButtonGlyphSize => _provider.FloatingButtonPoints * 0.5;
		/// <summary>
		/// Left and top come from the provider's X and Y values, and right and bottom are zero.
		/// </summary>
		public static Thickness FloatingButtonMargin => new Thickness(_provider.FloatingButtonPointsXF, _provider.FloatingButtonPointsYF,0,0);

		public static double HighlighterGlyphSize => _provider.FloatingButtonPoints * 0.5;

		public static double EngineLineNumberWidth => _provider.DefaultFontSizePoints;
		/// <summary>
		/// Is three times the default font size, against one font size for the line number column.
		/// </summary>
		public static double EngineEvaluationWidth => _provider.DefaultFontSizePoints * 3;

		public static double DefaultListSpacing => _provider.DefaultMarginPointsHalf;

		public static int ToolbarYStart => _provider.ToolbarYStartPoints;

		public static float AdImageSizePixelsF => _provider.AdImageSizePixelsF;

		public static int DefaultFontSize => _provider.DefaultFontSizePoints;
		public static double DefaultFontSizeDouble => _provider.DefaultFontSizePointsF;
		/// <summary>
		/// Is 1.75 times the default font size, so 16 gives 28.
		/// </summary>
		public static double LargeFontSizeDouble => _provider.DefaultFontSizePointsF * 1.75;

		public static int SmallFontSize => _provider.SmallFontSizePoints;
		public static double SmallFontSizeDouble => _provider.SmallFontSizePointsF;

		public static int AdRowHeight => _provider.AdRowHeightPoints;
		public static double AdRowHeightDouble => _provider.AdRowHeightPointsF;

		public static int AdImageSize => _provider.AdImageSizePoints;
		public static double AdImageSizeDouble => _provider.AdImageSizePointsF;

		public static int WallButtonHeight => _provider.WallButtonHeightPoints;
		public static double WallButtonHeightDouble => _provider.WallButtonHeightPointsF;

		public static int WallButtonWallWidth => _provider.WallButtonWallWidthPoints;
		public static double WallButtonWallWidthDouble => _provider.WallButtonWallWidthPointsF;

		public static int BigBoardSize => _provider.BigBoardSizePoints;
		public static double BigBoardSizeDouble => _provider.BigBoardSizePointsF;

		public static float WideButtonCornerRadius => _provider.WideButtonCornerRadius;
		public static double WideButtonHeight => _provider.WideButtonHeight;
	}
}
