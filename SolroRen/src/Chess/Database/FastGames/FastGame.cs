/*
 * Holds one game in memory as a copy of its header fields plus two arrays: the move IDs and the
 * board state for each ply. The constructor copies the header and both lists into arrays, and
 * `GetMove` and `GetBoardState` read from those arrays. The range overload of `GetStringMoves`
 * formats each ply from the position stored for it. The signature overload first scans the stored
 * positions for a matching signature, then passes the match and a clamped end to the range
 * overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using SolroRen.Chess.Database;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;

namespace SolroRen.Chess.Database.FastGames {
	public class FastGame : IFastGame, IFastGameHeader, IFastGameMoves {
		private readonly byte[] _moveIDs;
		private readonly BoardState[] _boardStates;

		public string White { get; }
		public string Black { get; }
		public int WhiteElo { get; }
		public int BlackElo { get; }
		public int Date { get; }
		public int Result { get; }
		public int GameType { get; }
		public int MovesCount { get => _moveIDs.Length; }

		/// <summary>
		/// Any index outside the stored moves gives -1 instead of throwing.
		/// </summary>
		public int GetMove(int index) {
			if (index < 0 || index >= _moveIDs.Length)
				return -1;
			return _moveIDs[index];
		}

		/// <summary>
		/// Unlike `GetMove`, there is no bounds check, so an index out of range throws.
		/// </summary>
		public BoardState GetBoardState(int index) {
			return _boardStates[index];
		}

		public string GameString { get => White + " - " + Black; }
		public string ResultString { get => GameHeader.GetResultString(Result); }
		public string DateString { get => Date.ToString(); }
		public string PlayerDescription { get; }

		public FastGame(IFastGameHeader gameHeader, System.Collections.Generic.List<byte> moves, System.Collections.Generic.List<BoardState> boardStates) {
			White = gameHeader.White;
			Black = gameHeader.Black;
			WhiteElo = gameHeader.WhiteElo;
			BlackElo = gameHeader.BlackElo;
			Date = gameHeader.Date;
			Result = gameHeader.Result;
			GameType = gameHeader.GameType;
			PlayerDescription = White + " - " + Black + "   " + ResultString + "   " + DateString;
			_moveIDs = new byte[moves.Count];
			Array.Copy(moves.ToArray(), _moveIDs, _moveIDs.Length);
			_boardStates = new BoardState[boardStates.Count];
			Array.Copy(boardStates.ToArray(), _boardStates, _boardStates.Length);
		}

		public List<string> GetStringMoves(int startIndex, int endIndexExcluded) {
			// The array is sized from the range, so `endIndexExcluded` below `startIndex` throws;
			// for example, 3 to 7 yields four strings, for plies 3, 4, 5 and 6.
			string[] strMoves = new string[endIndexExcluded - startIndex];
			int[] range = Enumerable.Range(startIndex, endIndexExcluded - startIndex).ToArray();
			// Each worker gets its own `Rules` because every iteration calls `SetPosition` on it.
			// Each ply writes its own slot of `strMoves`, so no locking is needed.
			Parallel.ForEach(range, () => {
				return new { Rul = new Rules() };
			}, (i, loop, localInit) => {
				IRules rul = localInit.Rul;
				rul.SetPosition(_boardStates[i].Position);
				// The position's moves are enumerated before the stored move ID is turned into
				// text.
				rul.EnumerateMoves(1);
				strMoves[i - startIndex] = rul.GetMoveString(_moveIDs[i]);
				return localInit;
			}, (localInit) => { });
			return strMoves.ToList();
		}

		public List<string> GetStringMoves(ulong signature, int maxNumMoves, out int plysToSignature) {
			Rules rul = new Rules();
			plysToSignature = -1;
			int startIndex = -1;
			// Only the positions before each stored move are checked, and the first match wins.
			for (int i = 0; i < MovesCount; i++) {
				rul.SetPosition(_boardStates[i].Position);
				if (rul.GetSignature() == signature) {
					startIndex = i;
					break;
				}
			}
			if (startIndex == -1)
				return new List<string>();
			// The end is clamped to the game: with 40 moves, a match at ply 35 and `maxNumMoves`
			// 10 yields plies 35 to 39.
			int endIndexExcluded = startIndex + maxNumMoves;
			if (endIndexExcluded > MovesCount)
				endIndexExcluded = MovesCount;
			// `plysToSignature` is left at -1 when nothing matched.
			plysToSignature = startIndex;
			return GetStringMoves(startIndex, endIndexExcluded);
		}
	}
}
