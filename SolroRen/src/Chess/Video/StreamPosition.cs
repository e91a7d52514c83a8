using SolroRen.Chess.Internal;

namespace SolroRen.Chess.Video
{
    /// <summary>
    /// Describes position in the stream and marking (can be stream-marking or used for user filtering)
    /// </summary>
    public class StreamPosition
    {
        public const int not_marked = 0;
        public const int user_marked = 1;
        public const int teacher_marked = 2;
        public ChessPosition position;
        public bool lookingOnWhite;
        public int mark;
        // time of frame start
        public System.DateTime dt;

        public StreamPosition(ChessPosition pos, bool whiteLooking)
        {
            position = pos;
            // New positions always start unmarked; user or teacher marks are set afterwards.
            mark = not_marked;
            // Local clock time, not UTC, taken when the object is built.
            dt = System.DateTime.Now;
            lookingOnWhite = whiteLooking;
        }
    }
}
