/*
 * Gives access to two game databases: a master base loaded from a bundled resource by Init, and a
 * player base loaded from a caller-supplied reader by InitPlayerBaseAsync. Player-name search,
 * leaving-book diagrams, similarity masks and game opening all go through PlayerBase, so
 * InitPlayerBaseAsync must finish before any of them is called. OpenPlayerGameAsync decodes a
 * stored game into translated move strings and per-ply board states. It returns them wrapped in a
 * PlayerGameInfo for display.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using SolroRen.Chess.Book;
using SolroRen.Chess.Database.FastGames;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Moves;
using SolroRen.Chess.Moves.Implementations;
using SolroRen.Diagrams.PaintingGroups.LeavingBook;
using SolroRen.Diagrams.PaintingGroups.OriginalGroup;
using SolroRen.Localization.Texts;
using SolroRen.Services;
using SolroRen.Util;

namespace SolroRen.Chess.Database.Implementations {
	class SimpleGameDatabasesProvider : IGameDatabases {
		public const string KEY_LB_VALUE = "sgdplb";
		public IPlayerBase PlayerBase { get; private set; }
		public IMasterBase MasterBase { get; private set; }

		/// <summary>
		/// PlayerBase keeps its reference after Free, so a later InitPlayerBaseAsync is what gives
		/// these methods a fresh base.
		/// </summary>
		public void DisposePlayerBase() {
			PlayerBase.Free();
		}

		/// <summary>
		/// Only the master base loads here, and the caller must await the returned tasks.
		/// </summary>
		public List<Task> Init(IResourcesProvider provider) {
			List<Task> tasks = new List<Task>();
			MasterBase = new GameDatabase();
			// A new FastReader is made for each Init call and is used only by the master base
			// load.
			FastReader fastReader = new FastReader();
			tasks.Add(MasterBase.LoadDatabaseAsync(provider.ProvideBinary("MasterBase.btm"), fastReader, true));
			return tasks;
		}

		/// <summary>
		/// Replaces any earlier player base without freeing it.
		/// </summary>
		public Task InitPlayerBaseAsync(FastReader reader) {
			PlayerBase = new GameDatabase();
			return PlayerBase.LoadDatabaseAsync(reader, true);
		}

		public async Task<IGameSearchResults> SearchPlayerGamesAsync(string playerName) {
			IGameSearchResults results = null;
			// The work runs on a pool thread, and results is read only after the await, so the
			// value set inside the lambda is the one returned.
			await Task.Run(async () => {
				PlayerInfo info = await PlayerBase.FindNearestNameAsync(playerName);
				// Uses the nearest name match, so a misspelled name still returns some player's
				// games, capped at 100.
				results = PlayerBase.FindPlayersGames(info.Index, 100);
			});
			return results;
		}

		public object GetDiagramForGame(IFastGameWithResolution fg, IBitTree book, IPreferences preferences) {
			// The leaving-book threshold comes from preferences and defaults to 100.
			int leavingValue = preferences.ReadInt(KEY_LB_VALUE, 100);
			PlayerBase.GetPositionLeavingBook(fg, GameDatabase.COMPRESSION_ALGORITHM_DYNAMIC7, book, leavingValue, out ChessPosition position, out int[] pieces, out int movePlayed, out int moveArrow);
			return new LeavingBookPaintingGroup(pieces, moveArrow);
		}

		public async Task<IPlayerGameInfo> OpenPlayerGameAsync(IFastGameWithResolution header, IBitTree book) {
			IPlayerGameInfo gameInfo = null;
			await Task.Run(() => {
				IMoveTranslator translator = new AlgebraicLanguageTranslator(CommonTexts.RNBQK);
				// The game is rebuilt from its first bit and resolution against the given book,
				// and decoded with the same DYNAMIC7 algorithm that GetDiagramForGame uses.
				IFastGame fg = PlayerBase.GetFastGame(header, header.FirstBit, header.Resolution, book, 13632671152239277396ul, 1000, GameDatabase.COMPRESSION_ALGORITHM_DYNAMIC7, out int plysToSignature);
				List<string> moveStrings = fg.GetStringMoves(0, fg.MovesCount);
				for (int i = 0; i < moveStrings.Count; i++)
					moveStrings[i] = translator.TranslateMove(moveStrings[i]);
				// The padding entry lines move strings up with board states, so index 0 is the
				// start position with no move before it.
				moveStrings.Insert(0, "  ");
				List<FastGameState> states = new List<FastGameState>();
				// Example: if three move strings come back, padding makes four, giving states for
				// plies 0 to 3; the result state added below repeats board 3, so States holds five
				// entries.
				for (int i = 0; i < moveStrings.Count; i++)
					states.Add(new FastGameState(fg.GetBoardState(i), moveStrings[i], fg.GetMove(i)));
				string resultString = GameHeader.GetResultString(fg.Result);
				// A final state repeats the last board to carry the result text and uses move -1.
				states.Add(new FastGameState(fg.GetBoardState(moveStrings.Count - 1), resultString, -1));
				// Year is filled from the game's date text, and the ratings go only into the long
				// description row.
				gameInfo = new PlayerGameInfo(fg.White, fg.Black, fg.Date.ToString(), resultString, fg.WhiteElo, fg.BlackElo, states);
			});
			return gameInfo;
		}

		public System.Collections.BitArray GetSimilarityMask(IFastGameWithResolution fg) {
			return PlayerBase.GetSimilarityMaskForGame(fg.FirstBit, fg.Resolution);
		}
	}

	internal class PlayerGameInfo : IPlayerGameInfo, IGameInfo {
		public string White { get; }
		public string Black { get; }
		public string Year { get; }
		public string Result { get; }
		public string ShortDescriptionRow { get; }
		public string LongDescriptionRow { get; }
		/// <summary>
		/// Player games carry no opening line, so Line and LineRow are always empty.
		/// </summary>
		public string Line {
			get {
				return string.Empty;
			}
		}
		public string LineRow {
			get {
				return string.Empty;
			}
		}
		public List<FastGameState> States { get; }

		public PlayerGameInfo(string white, string black, string year, string result,
			int whiteRating, int blackRating, List<FastGameState> fastGameStates) {
			this.States = fastGameStates;
			this.White = white;
			this.Black = black;
			this.Year = year;
			this.Result = result;
			// The short row uses full names; the long row uses surnames with each player's rating.
			ShortDescriptionRow = White + " - " + Black;
			LongDescriptionRow = $"{DatabaseNamesUtil.GetSurname(White)} {whiteRating} - {DatabaseNamesUtil.GetSurname(Black)} {blackRating}";
		}
	}
}
