/*
 * Lists the pages navigation can target: Current, Unspecified and named pages such as Main, Board
 * and Replay.
 */
namespace SolroRen.Navigation
{
    public enum TargetPage
    {
        Current,
        Main,
        Board,
        BookInfo,
        DataFiles,
        EngineInstall,
        AboutAuthor,
        PlayAgainstEngine,
        Replay,
        SearchPlayer,
        Unspecified,
        PositionList
    }
}
