/*
 * Computes screen-dependent layout sizes from the main display's pixel size, density and
 * orientation, read through Xamarin.Essentials. Each size is derived in pixels as a float, stored
 * also as a truncated int, and converted to points by dividing by density. The constructor runs
 * UpdateResolution once, and calling it again recomputes every property from the current display.
 * Within it, density is set first because every points conversion reads it, orientation comes
 * before the toolbar block, and toolbar height comes before the floating button position.
 */
using SolroRen.Graphics.Resolution;
using Xamarin.Forms;
using Essentials = Xamarin.Essentials;

namespace AlienForms.Graphics.Resolution
{
    internal class XamarinResolutionProvider : IResolutionProvider, IOrientation, IMetrics, IFontSizing, IAdSizing, IMargins, IToolbarMetrics, IMenuMetrics, IBoardSizing, IFloatingButtonMetrics, IButtonSizing
    {
        /// <summary>
        /// Most metrics come in four forms: pixels and points, each as a float and as that float
        /// truncated to int.
        /// </summary>
        public int WidthPixels { get; private set; }
        public float WidthPixelsF { get; private set; }
        public int HeightPixels { get; private set; }
        public float HeightPixelsF { get; private set; }

        public int WidthPoints { get; private set; }
        public float WidthPointsF { get; private set; }
        public int HeightPoints { get; private set; }
        public float HeightPointsF { get; private set; }

        public int Density { get; private set; }
        public float DensityF { get; private set; }

        public int DefaultMarginPixels { get; private set; }
        public float DefaultMarginPixelsF { get; private set; }
        public int DefaultMarginPoints { get; private set; }
        public float DefaultMarginPointsF { get; private set; }
        public int DefaultMarginPixelsHalf { get; private set; }
        public float DefaultMarginPixelsHalfF { get; private set; }
        public int DefaultMarginPointsHalf { get; private set; }
        public float DefaultMarginPointsHalfF { get; private set; }

        public int AdImageSizePixels { get; private set; }
        public float AdImageSizePixelsF { get; private set; }
        public int AdRowHeightPixels { get; private set; }
        public float AdRowHeightPixelsF { get; private set; }
        public int AdImageSizePoints { get; private set; }
        public float AdImageSizePointsF { get; private set; }
        public int AdRowHeightPoints { get; private set; }
        public float AdRowHeightPointsF { get; private set; }

        public int SmallFontSizePixels { get; private set; }
        public float SmallFontSizePixelsF { get; private set; }
        public int SmallFontSizePoints { get; private set; }
        public float SmallFontSizePointsF { get; private set; }
        public int DefaultFontSizePixels { get; private set; }
        public float DefaultFontSizePixelsF { get; private set; }
        public int DefaultFontSizePoints { get; private set; }
        public float DefaultFontSizePointsF { get; private set; }
        public int BigFontSizePixels { get; private set; }
        public float BigFontSizePixelsF { get; private set; }
        public int BigFontSizePoints { get; private set; }
        public float BigFontSizePointsF { get; private set; }

        public int WallButtonHeightPixels { get; private set; }
        public float WallButtonHeightPixelsF { get; private set; }
        public int WallButtonHeightPoints { get; private set; }
        public float WallButtonHeightPointsF { get; private set; }
        public int WallButtonWallWidthPixels { get; private set; }
        public float WallButtonWallWidthPixelsF { get; private set; }
        public int WallButtonWallWidthPoints { get; private set; }
        public float WallButtonWallWidthPointsF { get; private set; }
        public int BigBoardSizePoints { get; private set; }
        public float BigBoardSizePointsF { get; private set; }

        /// <summary>
        /// Orientation and the three visibility flags are recomputed on each update; exactly one of
        /// the horizontal and vertical flags is true.
        /// </summary>
        public ScreenOrientation Orientation { get; private set; }
        public bool VerticalElementsVisibility { get; private set; }
        public bool HorizontalElementsVisibility { get; private set; }
        public bool VerticalIPhoneElementsVisibility { get; private set; }


        public int ToolbarWidthPixels { get; private set; }
        public float ToolbarWidthPixelsF { get; private set; }
        public int ToolbarHeightPixels { get; private set; }
        public float ToolbarHeightPixelsF { get; private set; }

        public int ToolbarWidthPoints { get; private set; }
        public float ToolbarWidthPointsF { get; private set; }
        public int ToolbarHeightPoints { get; private set; }
        public float ToolbarHeightPointsF { get; private set; }

        public int ToolbarXStartPixels { get; private set; }
        public float ToolbarXStartPixelsF { get; private set; }
        public int ToolbarXStartPoints { get; private set; }
        public float ToolbarXStartPointsF { get; private set; }

        public int ToolbarYStartPixels { get; private set; }
        public float ToolbarYStartPixelsF { get; private set; }
        public int ToolbarYStartPoints { get; private set; }
        public float ToolbarYStartPointsF { get; private set; }

        public int ToolbarButtonOffsetPixels { get; private set; }
        public float ToolbarButtonOffsetPixelsF { get; private set; }
        public int ToolbarButtonOffsetPoints { get; private set; }
        public float ToolbarButtonOffsetPointsF { get; private set; }

        /// <summary>
        /// Set equal to Orientation on every update.
        /// </summary>
        public ScreenOrientation ToolbarOrientation { get; private set; }

        public int BigBoardSizePixels { get; private set; }
        public float BigBoardSizePixelsF { get; private set; }

        public int FloatingButtonPixels { get; private set; }
        public float FloatingButtonPixelsF { get; private set; }
        public int FloatingButtonPoints { get; private set; }
        public float FloatingButtonPointsF { get; private set; }
        public int FloatingButtonPixelsX { get; private set; }
        public float FloatingButtonPixelsXF { get; private set; }
        public int FloatingButtonPointsX { get; private set; }
        public float FloatingButtonPointsXF { get; private set; }
        public int FloatingButtonPixelsY { get; private set; }
        public float FloatingButtonPixelsYF { get; private set; }
        public int FloatingButtonPointsY { get; private set; }
        public float FloatingButtonPointsYF { get; private set; }

        public int WideButtonHeight { get; private set; }
        public float WideButtonHeightF { get; private set; }
        public int WideButtonCornerRadius { get; private set; }
        public float WideButtonCornerRadiusF { get; private set; }

        /// <summary>
        /// Divides by the float density, so at density 3 a 27-pixel value becomes 9 points.
        /// </summary>
        private float PixelsToPoints(float pix)
        {
            return pix / DensityF;
        }

        /// <summary>
        /// Metrics are filled as soon as the object exists, with no separate initialization call.
        /// </summary>
        public XamarinResolutionProvider()
        {
            UpdateResolution();
        }

        public void UpdateResolution()
        {
            // All values come from this single snapshot, so they agree with each other until the
            // next call.
            Essentials.DisplayInfo displaySettings = Essentials.DeviceDisplay.MainDisplayInfo;

            // The int form truncates, so 2.625 becomes 2; every conversion uses the float form.
            DensityF = (float)displaySettings.Density;
            Density = (int)DensityF;

            WidthPixelsF = (float)displaySettings.Width;
            WidthPixels = (int)WidthPixelsF;
            HeightPixelsF = (float)displaySettings.Height;
            HeightPixels = (int)HeightPixelsF;

            // Example used below: a 1080 by 1920 portrait display at density 3 gives 360 by 640
            // points.
            WidthPointsF = PixelsToPoints(WidthPixelsF);
            WidthPoints = (int)WidthPointsF;
            HeightPointsF = PixelsToPoints(HeightPixelsF);
            HeightPoints = (int)HeightPointsF;

            // Font sizes scale with height. 1920 / 70 gives about 27.4 pixels or 9.1 points, and
            // the default and big sizes, at 1/45 and 1/35, give about 42.7 and 54.9 pixels.
            SmallFontSizePixelsF = HeightPixelsF / 70;
            SmallFontSizePixels = (int)SmallFontSizePixelsF;
            SmallFontSizePointsF = PixelsToPoints(SmallFontSizePixelsF);
            SmallFontSizePoints = (int)SmallFontSizePointsF;

            DefaultFontSizePixelsF = HeightPixelsF / 45;
            DefaultFontSizePixels = (int)DefaultFontSizePixelsF;
            DefaultFontSizePointsF = PixelsToPoints(DefaultFontSizePixelsF);
            DefaultFontSizePoints = (int)DefaultFontSizePointsF;

            BigFontSizePixelsF = HeightPixelsF / 35;
            BigFontSizePixels = (int)BigFontSizePixelsF;
            BigFontSizePointsF = PixelsToPoints(BigFontSizePixelsF);
            BigFontSizePoints = (int)BigFontSizePointsF;

            // HeightPixels is an int, so the division is whole: 1920 gives 19 pixels, about 6.33
            // points, and half of that is 9.5 pixels.
            DefaultMarginPixelsF = HeightPixels / 100;
            DefaultMarginPixels = (int)DefaultMarginPixelsF;
            DefaultMarginPointsF = PixelsToPoints(DefaultMarginPixelsF);
            DefaultMarginPoints = (int)DefaultMarginPointsF;

            DefaultMarginPixelsHalfF = DefaultMarginPixelsF / 2;
            DefaultMarginPixelsHalf = (int)DefaultMarginPixelsHalfF;
            DefaultMarginPointsHalfF = PixelsToPoints(DefaultMarginPixelsHalfF);
            DefaultMarginPointsHalf = (int)DefaultMarginPointsHalfF;

            // The ad image is an eighth of the height, 240 pixels here. The row adds a margin
            // above and below: 240 + 38 = 278 pixels.
            AdImageSizePixelsF = HeightPixels / 8;
            AdImageSizePixels = (int)AdImageSizePixelsF;
            AdImageSizePointsF = PixelsToPoints(AdImageSizePixelsF);
            AdImageSizePoints = (int)AdImageSizePointsF;

            AdRowHeightPixelsF = AdImageSizePixels + 2 * DefaultMarginPixelsF;
            AdRowHeightPixels = (int)AdRowHeightPixelsF;
            AdRowHeightPointsF = PixelsToPoints(AdRowHeightPixelsF);
            AdRowHeightPoints = (int)AdRowHeightPointsF;

            // The corner radius comes from pixel width, 1080 / 30 = 36, while the height comes
            // from point width, 360 / 6 = 60; neither has another unit form.
            WideButtonCornerRadiusF = WidthPixelsF / 30;
            WideButtonCornerRadius = (int)WideButtonCornerRadiusF;
            WideButtonHeightF = WidthPointsF / 6;
            WideButtonHeight= (int)WideButtonHeightF;

            // Only Portrait counts as vertical; every other reported orientation, including an
            // unknown one, is treated as horizontal.
            Orientation = (displaySettings.Orientation == Essentials.DisplayOrientation.Portrait ? ScreenOrientation.Vertical : ScreenOrientation.Horizontal);
            HorizontalElementsVisibility = Orientation == ScreenOrientation.Horizontal;
            VerticalElementsVisibility = Orientation == ScreenOrientation.Vertical;
            // True only in portrait on an iOS phone.
            VerticalIPhoneElementsVisibility = VerticalElementsVisibility && Device.RuntimePlatform == Device.iOS && Device.Idiom == TargetIdiom.Phone;

            // The wall button is a twentieth of the height, 96 pixels here, and its wall an
            // eightieth, 24 pixels.
            WallButtonHeightPixelsF = HeightPixelsF / 20;
            WallButtonHeightPixels = (int)WallButtonHeightPixelsF;
            WallButtonHeightPointsF = PixelsToPoints(WallButtonHeightPixelsF);
            WallButtonHeightPoints = (int)WallButtonHeightPointsF;
            WallButtonWallWidthPixelsF = HeightPixelsF / 80;
            WallButtonWallWidthPixels = (int)WallButtonWallWidthPixelsF;
            WallButtonWallWidthPointsF = PixelsToPoints(WallButtonWallWidthPixelsF);
            WallButtonWallWidthPoints = (int)WallButtonWallWidthPointsF;

            ToolbarOrientation = Orientation;

            // Portrait places the toolbar as a full-width strip along the bottom; otherwise it is
            // a full-height column at the right edge.
            if (Orientation == ScreenOrientation.Vertical)
            {
                // The board spans the width less a margin on each side: 1080 - 38 = 1042 pixels,
                // about 347 points.
                BigBoardSizePixelsF = WidthPixelsF - 2 * DefaultMarginPixelsF;
                BigBoardSizePixels = (int)BigBoardSizePixelsF;
                BigBoardSizePointsF = PixelsToPoints(BigBoardSizePixelsF);
                BigBoardSizePoints = (int)BigBoardSizePointsF;

                ToolbarWidthPixels = WidthPixels;
                ToolbarWidthPixelsF = WidthPixelsF;
                // The strip is an eighth of the width tall: 135 pixels, or 45 points, for a 1080
                // width.
                ToolbarHeightPixelsF = WidthPixelsF / 8;
                ToolbarHeightPixels = (int)ToolbarHeightPixelsF;
                // The width is copied rather than recomputed, so it matches the screen exactly.
                ToolbarWidthPoints = WidthPoints;
                ToolbarWidthPointsF = WidthPointsF;
                ToolbarHeightPointsF = PixelsToPoints(ToolbarHeightPixelsF);
                ToolbarHeightPoints = (int)ToolbarHeightPointsF;

                ToolbarXStartPixels = 0;
                ToolbarXStartPixelsF = 0;
                // In pixels the strip starts one toolbar height above the bottom: 1920 - 135 =
                // 1785.
                ToolbarYStartPixelsF = HeightPixelsF - ToolbarHeightPixelsF;
                ToolbarYStartPixels = (int)ToolbarYStartPixelsF;
                ToolbarXStartPoints = 0;
                ToolbarXStartPointsF = 0;
                ToolbarYStartPointsF = 0;
                ToolbarYStartPoints = (int)ToolbarYStartPointsF;

                // Portrait takes the offset from height, 1920 / 15 = 128 pixels; landscape takes
                // it from width.
                ToolbarButtonOffsetPixelsF = HeightPixelsF / 15;
                ToolbarButtonOffsetPixels = (int)ToolbarButtonOffsetPixelsF;
                ToolbarButtonOffsetPointsF = PixelsToPoints(ToolbarButtonOffsetPixelsF);
                ToolbarButtonOffsetPoints = (int)ToolbarButtonOffsetPointsF;
            }
            else
            {
                // The int width uses integer division of the int pixels, so a 1920 by 1080
                // landscape gives 320 pixels.
                ToolbarWidthPixels = WidthPixels / 6;
                ToolbarWidthPixelsF = WidthPixelsF / 6;
                ToolbarHeightPixelsF = HeightPixelsF;
                ToolbarHeightPixels = HeightPixels;
                ToolbarWidthPointsF = PixelsToPoints(ToolbarWidthPixelsF);
                ToolbarWidthPoints = (int)ToolbarWidthPointsF;
                ToolbarHeightPointsF = PixelsToPoints(ToolbarHeightPixelsF);
                ToolbarHeightPoints = (int)ToolbarHeightPointsF;

                // The column starts one toolbar width from the right: 1920 - 320 = 1600 pixels.
                ToolbarXStartPixelsF = WidthPixels - ToolbarWidthPixels;
                ToolbarXStartPixels = (int)ToolbarXStartPixelsF;
                ToolbarYStartPixelsF = 0;
                ToolbarYStartPixels = 0;
                ToolbarXStartPointsF = PixelsToPoints(ToolbarXStartPixelsF);
                ToolbarXStartPoints = (int)ToolbarXStartPointsF;
                ToolbarYStartPointsF = 0;
                ToolbarYStartPoints = 0;

                // Width-based here, so the 1920-wide landscape also gets 128 pixels.
                ToolbarButtonOffsetPixelsF = WidthPixelsF / 15;
                ToolbarButtonOffsetPixels = (int)ToolbarButtonOffsetPixelsF;
                ToolbarButtonOffsetPointsF = PixelsToPoints(ToolbarButtonOffsetPixelsF);
                ToolbarButtonOffsetPoints = (int)ToolbarButtonOffsetPointsF;
            }

            // A sixth of the int width by integer division: 180 pixels for a 1080 width.
            FloatingButtonPixelsF = WidthPixels / 6;
            FloatingButtonPixels = (int)FloatingButtonPixelsF;
            FloatingButtonPointsF = PixelsToPoints(FloatingButtonPixelsF);
            FloatingButtonPoints = (int)FloatingButtonPointsF;
            // The left edge sits one and a half buttons from the right: 1080 - 270 = 810 pixels.
            FloatingButtonPixelsXF = WidthPixels - 1.5f * FloatingButtonPixelsF;
            FloatingButtonPixelsX = (int)FloatingButtonPixelsXF;
            FloatingButtonPointsXF = PixelsToPoints(FloatingButtonPixelsXF);
            FloatingButtonPointsX = (int)FloatingButtonPointsXF;
            // The top edge is the height less the toolbar height and three button sizes, which is
            // why the toolbar block must run first: 1920 - 135 - 540 = 1245 pixels, or 415 points.
            FloatingButtonPixelsYF = HeightPixels - ToolbarHeightPixels - 3 * FloatingButtonPixelsF;
            FloatingButtonPixelsY = (int)FloatingButtonPixelsYF;
            FloatingButtonPointsYF = PixelsToPoints(FloatingButtonPixelsYF);
            FloatingButtonPointsY = (int)FloatingButtonPointsYF;
        }
    }
}
