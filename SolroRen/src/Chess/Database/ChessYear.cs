/*
 * Pairs a float rating with a game count, both set by the constructor.
 */
namespace SolroRen.Chess.Database
{
	public class ChessYear
	{
		public float rating;
		public int gamesCount;
		public ChessYear(float r, int c)
		{
			rating = r;
			gamesCount = c;
		}
	}
}
