/*
 * Holds settings for filtering master games. A new filter counts 10 human and 10 correspondence
 * games, includes all three results and sets the short-draw move count to 0.
 */
namespace SolroRen.Chess.Database {
	public class MastersFilter {
		public int humanGamesCount;
		public int corrGamesCount;
		public int shortDrawMoveCount;
		public bool wins;
		public bool draws;
		public bool loses;
		public MastersFilter() {
			this.humanGamesCount = this.corrGamesCount = 10;
			this.wins = this.draws = this.loses = true;
			this.shortDrawMoveCount = 0;
		}
	}
}
