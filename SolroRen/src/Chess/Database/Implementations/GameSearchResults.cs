/*
 * Holds a game search result as two arrays of games, stored as passed in without copying.
 */
using SolroRen.Chess.Database.FastGames;

namespace SolroRen.Chess.Database.Implementations {
	class GameSearchResults : IGameSearchResults {
		public IFastGameWithResolution[] WhiteGames { get; }

		public IFastGameWithResolution[] BlackGames { get; }

		public GameSearchResults(IFastGameWithResolution[] whiteGames, IFastGameWithResolution[] blackGames) {
			this.WhiteGames = whiteGames;
			this.BlackGames = blackGames;
		}
	}
}
