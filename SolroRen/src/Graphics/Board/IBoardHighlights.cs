/*
 * Green and red square highlights, each held as one ulong.
 */
namespace SolroRen.Graphics.Board
{
    public interface IBoardHighlights
    {
        ulong GreenHighlights { get; }
        ulong RedHighlights { get; }
    }
}
