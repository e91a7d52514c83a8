/*
 * Icon style slots passed with a GlyphFigure to IGlyphStyleProvider.InitLabels; EngineLow is the
 * zero default.
 */
namespace SolroRen.Graphics.Glyphs
{
    public enum AwesomeStyles
    {
        EngineLow,
        EngineHigh,
        EngineStop,
        FloatingAction,
        Toolbar,
        TileIcon,
        Navigation,
        Hamburger,
        Highlighter,
        Brand,
        BottomWelcome,
        GoToBoard,
        LeelaPanel,    // because of Awesome icon
        TrainingClock
    }
}
