/*
 * Toolbar width, height, X start, Y start and button offset, each in pixels and points and each as
 * an int with a float F twin (twenty values), plus a separate ScreenOrientation for the toolbar.
 */
namespace SolroRen.Graphics.Resolution
{
    public interface IToolbarMetrics
    {
        int ToolbarWidthPixels { get; }
        float ToolbarWidthPixelsF { get; }
        int ToolbarHeightPixels { get; }
        float ToolbarHeightPixelsF { get; }
        int ToolbarWidthPoints { get; }
        float ToolbarWidthPointsF { get; }
        int ToolbarHeightPoints { get; }
        float ToolbarHeightPointsF { get; }
        int ToolbarXStartPixels { get; }
        float ToolbarXStartPixelsF { get; }
        int ToolbarXStartPoints { get; }
        float ToolbarXStartPointsF { get; }
        int ToolbarYStartPixels { get; }
        float ToolbarYStartPixelsF { get; }
        int ToolbarYStartPoints { get; }
        float ToolbarYStartPointsF { get; }
        int ToolbarButtonOffsetPixels { get; }
        float ToolbarButtonOffsetPixelsF { get; }
        int ToolbarButtonOffsetPoints { get; }
        float ToolbarButtonOffsetPointsF { get; }
        /// <summary>
        /// Uses the same ScreenOrientation enum as IOrientation.Orientation.
        /// </summary>
        ScreenOrientation ToolbarOrientation { get; }
    }
}
