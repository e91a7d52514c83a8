/*
 * Read-only string view of one game: players, year, result and line, plus ready-made short, long
 * and line rows.
 */
namespace SolroRen.Diagrams.PaintingGroups.OriginalGroup
{
    public interface IGameInfo
    {
        string White { get; }
        string Black { get; }
        string Year { get; }
        string Result { get; }
        string Line { get; }
        string ShortDescriptionRow { get; }
        string LongDescriptionRow { get; }
        string LineRow { get; }
    }
}
