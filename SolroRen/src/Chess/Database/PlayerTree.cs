/*
 * Keeps one player's opening tree: a list of database game IDs and, for each position signature,
 * the moves played with per-colour counts and the indexes of games reaching that position. Lookups
 * start with a linear `GetSignatureID` scan; the results and latest-year queries then decode each
 * game's packed header from the given database. `SaveHeroTree` and `LoadHeroTree` store the tree
 * with two `SurpriseInfo` lists in one binary layout. `GenerateSurpriseData` builds those lists in
 * parallel against an opening book, then sorts and trims them.
 */
using System.Collections.Generic;

using SolroRen.Chess.Book;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Util;
using System.Threading.Tasks;
using System.Linq;
using SolroRen.Comparers;

using IO = System.IO;

namespace SolroRen.Chess.Database {
	public class PlayerTree {
		public List<int> gameIDs = new List<int>();
		public List<SignatureMoves> treeData = new List<SignatureMoves>();
		public int playerID;
		/// <summary>
		/// Sums `whiteCount` or `blackCount` over every move stored for the signature; an unknown
		/// signature gives 0.
		/// </summary>
		public int GetColorCount(ulong signature, bool white) {
			int signatureID = GetSignatureID(signature);
			if (signatureID == -1)
				return 0;
			int result = 0;
			for (int i = 0; i < treeData[signatureID].moves.Count; i++)
				result += white ? treeData[signatureID].moves[i].whiteCount : treeData[signatureID].moves[i].blackCount;
			return result;
		}

		/// <summary>
		/// A game counts for White when the player is White in its header. Every other game at this
		/// signature counts for Black, without checking the Black field. Result codes are from
		/// White's side, so for Black a White win becomes a loss.
		/// </summary>
		public void GetResults(IGameDatabase playerBase, ulong signature, bool white, out int wins, out int draws, out int loses) {
			wins = draws = loses = 0;
			int signatureID = GetSignatureID(signature);
			if (signatureID == -1)
				return;
			SignatureMoves moves = treeData[signatureID];
			for (int i = 0; i < moves.games.Count; i++) {
				bool isIncluded = false;
				// `moves.games` holds indexes into `gameIDs`, which map them to database IDs.
				int gameID = gameIDs[moves.games[i]];
				ulong header = playerBase.GetHeaderData(gameID);
				if (GameHeader.GetWhite(header) == playerID) {
					if (white)
						isIncluded = true;
				}
				else if (!white)
					isIncluded = true;
				if (isIncluded) {
					int result = GameHeader.GetResult(header);
					if (result == GameHeader.HEADER_DRAW)
						draws++;
					else if (result == GameHeader.HEADER_WHITEWIN) {
						if (white)
							wins++;
						else
							loses++;
					}
					else {
						// Reached for result 2 and also for 3, so an unknown result is scored as a
						// White loss.
						if (white)
							loses++;
						else
							wins++;
					}
				}
			}
		}

		/// <summary>
		/// Returns the latest year among matching games, or -1 when
		/// there are none.
		/// </summary>
		public int GetLatestGame(IGameDatabase playerBase, ulong signature, bool white, bool black) {
			int signatureID = GetSignatureID(signature);
			if (signatureID == -1)
				return -1;
			int latestYear = -1;
			SignatureMoves moves = treeData[signatureID];
			for (int i = 0; i < moves.games.Count; i++) {
				// A game counts when the player is White and `white` is set, or the player is not
				// White and `black` is set. With both flags false the result stays -1.
				bool isIncluded = false;
				int gameID = gameIDs[moves.games[i]];
				ulong header = playerBase.GetHeaderData(gameID);
				if (GameHeader.GetWhite(header) == playerID) {
					if (white)
						isIncluded = true;
				}
				else if (black)
					isIncluded = true;
				if (isIncluded) {
					int year = GameHeader.GetYear(header);
					if (year > latestYear)
						latestYear = year;
				}
			}
			return latestYear;
		}

		/// <summary>
		/// A linear scan over all entries; with duplicate signatures the first entry wins.
		/// </summary>
		public int GetSignatureID(ulong signature) {
			for (int i = 0; i < treeData.Count; i++)
				if (treeData[i].signature == signature)
					return i;
			return -1;
		}

		/// <summary>
		/// The layout is: `playerID`, then the game ID count and IDs, then the entry count. Each
		/// entry holds its signature, the game index count and indexes, and the move count with
		/// white count, black count and move for each move. Both `SurpriseInfo` lists follow, each
		/// prefixed by its count. `LoadHeroTree` reads the same order, and `FileMode.Create`
		/// overwrites an existing file.
		/// </summary>
		public void SaveHeroTree(string szFile, List<SurpriseInfo> heroBroadenW, List<SurpriseInfo> heroBroadenB) {
			using (IO.FileStream f = new IO.FileStream(szFile, IO.FileMode.Create, IO.FileAccess.Write)) {
				using (IO.BinaryWriter writer = new IO.BinaryWriter(f)) {
					writer.Write(playerID);
					writer.Write(gameIDs.Count);
					for (int i = 0; i < gameIDs.Count; i++)
						writer.Write(gameIDs[i]);
					writer.Write(treeData.Count);
					for (int i = 0; i < treeData.Count; i++) {
						writer.Write(treeData[i].signature);
						writer.Write(treeData[i].games.Count);
						for (int j = 0; j < treeData[i].games.Count; j++)
							writer.Write(treeData[i].games[j]);
						writer.Write(treeData[i].moves.Count);
						for (int j = 0; j < treeData[i].moves.Count; j++) {
							writer.Write(treeData[i].moves[j].whiteCount);
							writer.Write(treeData[i].moves[j].blackCount);
							writer.Write(treeData[i].moves[j].move);
						}
					}
					writer.Write(heroBroadenW.Count);
					for (int i = 0; i < heroBroadenW.Count; i++)
						heroBroadenW[i].Write(writer);
					writer.Write(heroBroadenB.Count);
					for (int i = 0; i < heroBroadenB.Count; i++)
						heroBroadenB[i].Write(writer);
				}
			}
		}

		/// <summary>
		/// Both output lists are cleared first. Any exception, such as a missing or truncated file,
		/// is swallowed and leaves `treeData` empty. `playerID`, `gameIDs` and the surprise lists
		/// keep whatever was read before the failure.
		/// </summary>
		public void LoadHeroTree(string szFile, List<SurpriseInfo> heroBroadenW, List<SurpriseInfo> heroBroadenB, FastReader reader) {
			heroBroadenW.Clear();
			heroBroadenB.Clear();
			try {
				using (IO.FileStream f = new IO.FileStream(szFile, IO.FileMode.Open, IO.FileAccess.Read)) {
					reader.InitReader(f, int.MaxValue);
					playerID = reader.ReadInt32();
					int count = reader.ReadInt32();
					gameIDs.Clear();
					for (int i = 0; i < count; i++)
						gameIDs.Add(reader.ReadInt32());
					treeData.Clear();
					int countD = reader.ReadInt32();
					for (int i = 0; i < countD; i++) {
						SignatureMoves sm = new SignatureMoves();
						sm.signature = reader.ReadUInt64();
						int countG = reader.ReadInt32();
						for (int j = 0; j < countG; j++)
							sm.games.Add(reader.ReadUInt16());
						int countM = reader.ReadInt32();
						for (int j = 0; j < countM; j++) {
							MoveCount mc;
							mc.whiteCount = reader.ReadInt16();
							mc.blackCount = reader.ReadInt16();
							mc.move = reader.ReadInt16();
							sm.moves.Add(mc);
						}
						treeData.Add(sm);
					}
					int countW = reader.ReadInt32();
					for (int i = 0; i < countW; i++) {
						SurpriseInfo s = new SurpriseInfo();
						s.Read(reader);
						heroBroadenW.Add(s);
					}
					int countB = reader.ReadInt32();
					for (int i = 0; i < countB; i++) {
						SurpriseInfo s = new SurpriseInfo();
						s.Read(reader);
						heroBroadenB.Add(s);
					}
				}
			}
			catch {
				treeData.Clear();
			}
		}

		public void GenerateSurpriseData(IBitTree openingBook, List<SurpriseInfo> outputW, List<SurpriseInfo> outputB,
				double entropyRatio, bool desiredPlayerIsEnemy, IGameDatabase database) {
			outputW.Clear();
			outputB.Clear();
			int numIndexes = treeData.Count;
			// Each worker gets its own `ChessTree`, `Rules` and `Bittree`, because `FindSignature`
			// fills the tree and `SetPosition` changes the rules. Only the adds to `outputW` and
			// `outputB` need locking.
			Parallel.ForEach(Enumerable.Range(0, numIndexes).ToArray(), () => {
				return new { tree = new ChessTree(), rules = new Rules(), book = new Bittree(openingBook) };
			}, (td, loop, localInit) => {
				var tree = localInit.tree;
				var rules = localInit.rules;
				IBitTree book = localInit.book;
				SignatureMoves sm = treeData[td];
				book.FindSignature(sm.signature, tree);
				bool pInvert = false;
				ChessPosition position = book.GetPosition(tree.signatureIndex);
				var item = new SurpriseInfo() { signature = sm.signature, bookValue = tree.value, desiredPlayerTypeGamesCount = 0 };
				// `pInvert` picks which colour's counts to read. With White to move and
				// `desiredPlayerIsEnemy` false it is true, so White counts are used; flipping
				// either input flips it.
				if (position.sideToMove == 0) pInvert = !desiredPlayerIsEnemy;
				else pInvert = desiredPlayerIsEnemy;
				// Totals the chosen colour's counts over every move at this signature.
				for (int i=0;i< sm.moves.Count;i++) item.desiredPlayerTypeGamesCount += pInvert?sm.moves[i].whiteCount:sm.moves[i].blackCount;
				rules.SetPosition(position);
				rules.EnumerateMoves(0);
				// A book move stays a candidate when the player never played it, or played it only
				// with a zero count for the chosen colour.
				for (int i = 0; i < tree.movesSaved; i++) {
					bool isFound = true;
					for (int j = 0; j < sm.moves.Count; j++)
						if (sm.moves[j].move == tree.moves[i].move) {
							if ((pInvert? sm.moves[j].whiteCount: sm.moves[j].blackCount) <= 0) break;
							isFound = false;
							break;
						}
					if (isFound) {
						// For example, 30 games against 120 for the first book move gives 0.25,
						// and entropy 50 expects about 0.5. The ratio is then about 0.5, so the
						// arrow is kept when `entropyRatio` is below that.
						double ratio = tree.moves[i].gamesCount;
						ratio /= tree.moves[0].gamesCount;
						int entropy = book.GetRecordEntropy(book.GetFirstMoveRecord(tree.signatureIndex));
						double expectedRatio = entropy;
						expectedRatio /= 100.00001;
						// The arrow packs the move from bit 20, the entropy from bit 12, and the
						// low 12 bits of the maneuver.
						if (ratio / expectedRatio > entropyRatio)
							item.arrows.Add(tree.moves[i].move << 20 | entropy << 12 | rules.GetMoveManeuver(tree.moves[i].move) & 4095);
					}
				}
				// Results are tallied only for positions that gained an arrow, and only for games
				// where the player had the chosen colour. The White-side result code is turned
				// into a win, draw or loss for the player.
				if (item.arrows.Count > 0) {
					item.desiredPlayerWinsCount = 0;
					item.desiredPlayerDrawsCount = 0;
					item.desiredPlayerLosesCount = 0;
					for (int i = 0, maxI = sm.games.Count; i < maxI; i++) {
						ulong header = database.GetHeaderData(gameIDs[sm.games[i]]);
						if (pInvert && GameHeader.GetWhite(header) == playerID) {
							int res = GameHeader.GetResult(header);
							if (res == 0) item.desiredPlayerWinsCount++;
							else if (res == 1) item.desiredPlayerDrawsCount++;
							else item.desiredPlayerLosesCount++;
						} else if (!pInvert && GameHeader.GetBlack(header) == playerID) {
							int res = GameHeader.GetResult(header);
							if (res == 0) item.desiredPlayerLosesCount++;
							else if (res == 1) item.desiredPlayerDrawsCount++;
							else item.desiredPlayerWinsCount++;
						}
					}
					// This ends up choosing `outputW` exactly when `pInvert` is true.
					if (desiredPlayerIsEnemy) {
						if (position.sideToMove == 0) {
							lock (outputB)
								outputB.Add(item);
						}
						else {
							lock (outputW)
								outputW.Add(item);
						}
					}
					else if (position.sideToMove == 0) {
						lock (outputW)
							outputW.Add(item);
					}
					else {
						lock (outputB)
							outputB.Add(item);
					}
				}
				return localInit;
			}, (localInit) => { });
			//Now sort the hero broaden.
			SurpriseComparer c = new SurpriseComparer();
			outputW.Sort(c);
			outputB.Sort(c);
			int count = outputW.Count;
			for (int i = 0; i < count; i++)
				if (outputW[i].desiredPlayerTypeGamesCount < 2) {
					outputW.RemoveRange(i, count - i);
					break;
				}
			count = outputB.Count;
			for (int i = 0; i < count; i++)
				if (outputB[i].desiredPlayerTypeGamesCount < 2) {
					outputB.RemoveRange(i, count - i);
					break;
				}
		}
	}

	public class TheoryScore {
		public int gamesCount;
		public int numRelevantMoves;
		public int totalBookMoves;
		public double totalScore;
		public int whiteGames;
		public int whiteWins;
		public int whiteDraws;
		public int blackGames;
		public int blackWins;
		public int blackDraws;
		public double broadness;

		/// <summary>
		/// Sums every counter from `score`; `broadness` is left unchanged.
		/// </summary>
		public void AddScore(TheoryScore score) {
			this.gamesCount += score.gamesCount;
			this.numRelevantMoves += score.numRelevantMoves;
			this.totalBookMoves += score.totalBookMoves;
			this.totalScore += score.totalScore;
			this.whiteGames += score.whiteGames;
			this.whiteWins += score.whiteWins;
			this.whiteDraws += score.whiteDraws;
			this.blackGames += score.blackGames;
			this.blackWins += score.blackWins;
			this.blackDraws += score.blackDraws;
		}
	}
}
