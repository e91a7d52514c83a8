/*
 * Icon figures, from engine states and store badges to navigation arrows, paired with an
 * AwesomeStyles value by InitLabels. Values are implicit from Cpu = 0, so inserting a member
 * renumbers every member after it.
 */
namespace SolroRen.Graphics.Glyphs
{
    public enum GlyphFigure
    {
        Cpu,
        AboutAuthor,
        WindowsStore,
        MacStore,
        GooglePlay,
        Email,
        Facebook,
        YouTube,
        LinkedIn,
        Share,
        EngineStop,
        EngineLow,
        EngineHigh,
        Cat,
        Search,
        Hamburger,
        Previous,
        Next,
        NewGame,
        Language,
        Theme,
        ScreenBack,
        Strategy,
        GoToBoard,
        Stars,
        Books,
        ChessClock,
        List,
        BookInfoArrows,
        Coffee,
        Crossroads,
        Nibbler,
        Database,
        MoveUp,
        MoveDown,
        Cmd
    }
}
