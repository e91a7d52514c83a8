namespace SolroRen.Graphics.Colors.Themes.Board
{
    /// <summary>
    /// Contains all colors relevant for the board
    /// </summary>
    public interface IBoardTheme<PlatformColor> : IBoardArrows<PlatformColor>, IBoardHighlights<PlatformColor>, IBoardSelectedSquare<PlatformColor>
    {
        /// <summary>
        /// Square and background colours, extending arrow, highlight and selection colours.
        /// </summary>
        PlatformColor LightSquare { get; }
        PlatformColor DarkSquare { get; }
        PlatformColor Background { get; }
    }
}
