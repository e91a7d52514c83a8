/*
 * Carries two ulong highlight masks, green and red, both fixed at construction. The shared
 * NoHighlights instance sets both masks to 0.
 */
namespace SolroRen.Graphics.Board.Implementations
{
	public class BoardHighlights : IBoardHighlights
	{
		public BoardHighlights(ulong greenHighlights, ulong redHighlights)
		{
			GreenHighlights = greenHighlights;
			RedHighlights = redHighlights;
		}

		public ulong GreenHighlights { get; }

		public ulong RedHighlights { get; }

		public static BoardHighlights NoHighlights = new BoardHighlights(0, 0);
	}
}
