namespace SolroRen.Graphics.Resolution
{
    /// <summary>
    /// All the screen sizes and metrics of the device in one.
    /// </summary>
    public interface IResolutionProvider : IOrientation, IMetrics, IFontSizing, IAdSizing, IMargins, IToolbarMetrics, IMenuMetrics, IBoardSizing, IFloatingButtonMetrics, IButtonSizing
    {
    }
}
