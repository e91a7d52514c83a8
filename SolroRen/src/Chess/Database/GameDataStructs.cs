/*
 * Defines the data carriers of the game database: decoders for a packed 64-bit game header, rating
 * compression, per-position move statistics, opening-surprise records with binary write and read,
 * master move choices, per-game properties and player index entries. Most types only hold fields.
 * The behaviour is in the static `GameHeader` helpers and in `SurpriseInfo.Write` and `Read`,
 * which have to keep the same field order.
 */
using System;
using System.Collections.Generic;

namespace SolroRen.Chess.Database {
	public struct GameHeader {
		public const int GAMETYPE_HUMAN = 0;
		public const int GAMETYPE_CORR = 1;
		public const int GAMETYPE_HUMANFAST = 2;
		public const int GAMETYPE_COMP = 3;
		public const byte HEADER_WHITEWIN = 0;
		public const byte HEADER_DRAW = 1;
		public const byte HEADER_WHITELOSE = 2;
		public const byte HEADER_UNKNOWNRESULT = 3;
		/// <summary>
		/// The codes match the `HEADER_` constants: 0 prints "1-0", 1 a draw, 2 "0-1". Anything
		/// else, including 3, prints "*".
		/// </summary>
		public static string GetResultString(int result) {
			if (result == 0)
				return "1-0";
			if (result == 1)
				return "½-½";
			if (result == 2)
				return "0-1";
			return "*";
		}
		/// <summary>
		/// Compares only the White ID field with `opponent`; true means the opponent is not White
		/// in this game.
		/// </summary>
		public static bool GetLookingOnWhite(ulong header, int opponent) {
			return GetWhite(header) != opponent;
		}
		/// <summary>
		/// The header layout read by these helpers is: bits 0–19 White ID, 20–39 Black ID, 43–48
		/// year offset, 49–50 game type, 51–52 result, and bits 53 and up for this value.
		/// </summary>
		public static int GetTotalResolution(ulong header) {
			return (int) (header >> 53);
		}
		public static int GetResult(ulong header) {
			return (int) ((header >> 51) & 3);
		}
		public static int GetType(ulong header) {
			return (int) ((header >> 49) & 3);
		}
		/// <summary>
		/// Six bits cover the years 2000 through 2063.
		/// </summary>
		public static int GetYear(ulong header) {
			return (int) ((header >> 43) & 63) + 2000;
		}
		public static int GetBlack(ulong header) {
			return (int) ((header >> 20) & 0xFFFFF);
		}
		public static int GetWhite(ulong header) {
			return (int) (header & 0xFFFFF);
		}
		/// <summary>
		/// Ratings are stored in 10-point steps from 800. For example, 1509 becomes 70 and
		/// decompresses to 1500. Below 800 gives 0, and above 3350 gives 255.
		/// </summary>
		public static byte CompressRating(int rating) {
			if (rating < 800)
				return 0;
			if (rating > 800 + (255 * 10))
				return 255;
			return (byte) ((rating - 800) / 10);
		}
		public static int DecompressRating(byte compressedRating) {
			return 800 + (compressedRating * 10);
		}
	}

	/// <summary>
	/// Statistics for one position signature: the moves played from it with per-colour counts.
	/// `games` holds indexes into the owning `PlayerTree.gameIDs`, not database IDs, so those
	/// indexes must fit in a ushort.
	/// </summary>
	public class SignatureMoves {
		public ulong signature;
		public List<MoveCount> moves = new List<MoveCount>();
		public List<ushort> games = new List<ushort>();
		public SignatureMoves() { }
	}

	internal class SignatureMovesFast {
		public ulong signature;
		public byte move;
		public bool isHeroWhite;
	}

	public class SurpriseInfo {
		public ulong signature;
		public int desiredPlayerTypeGamesCount;
		public int desiredPlayerWinsCount;
		public int desiredPlayerDrawsCount;
		public int desiredPlayerLosesCount;
		public int bookValue;
		public List<int> arrows = new List<int>();

		/// <summary>
		/// This order must match `Read` below. The arrow count is written before the arrow values
		/// so the reader knows how many to read.
		/// </summary>
		public void Write(System.IO.BinaryWriter writer) {
			writer.Write(desiredPlayerTypeGamesCount);
			writer.Write(desiredPlayerWinsCount);
			writer.Write(desiredPlayerDrawsCount);
			writer.Write(desiredPlayerLosesCount);
			writer.Write(bookValue);
			writer.Write(signature);
			writer.Write(arrows.Count);
			for (int i = 0; i < arrows.Count; i++)
				writer.Write(arrows[i]);
		}

		public void Read(SolroRen.Util.FastReader reader) {
			desiredPlayerTypeGamesCount = reader.ReadInt32();
			desiredPlayerWinsCount = reader.ReadInt32();
			desiredPlayerDrawsCount = reader.ReadInt32();
			desiredPlayerLosesCount = reader.ReadInt32();
			bookValue = reader.ReadInt32();
			signature = reader.ReadUInt64();
			int count = reader.ReadInt32();
			// Clearing first keeps arrows from an earlier read out of the list.
			arrows.Clear();
			for (int i = 0; i < count; i++)
				arrows.Add(reader.ReadInt32());
		}
	}

	public class MasterChoice {
		public const int CHOICES_COLUMNS = 10;
		public int move;
		public int count;
		public int wins;
		public int draws;
		public int loses;
		public int plys;
		public int humanCount;
		public int corrCount;
		/// <summary>
		/// One slot per column, sized by `CHOICES_COLUMNS`.
		/// </summary>
		public int[] counts = new int[CHOICES_COLUMNS];
		public List<int> gameIDs = new List<int>();
	}

	public class GameProperties {
		public int id;
		public int yearColumn;
		public int ratingColumn;
		public int entropy;
		public bool isWhite;
		public bool isWin;
		public bool isDraw;
		public bool isLose;
		public GameProperties() {
			id = yearColumn = ratingColumn = entropy = 0;
			isWhite = isWin = isLose = isDraw = false;
		}
	}

	public class PlayerInfo {
		public string Name {
			get;
		}
		public int BytePosition {
			get;
		}
		public int Index {
			get;
		}
		public PlayerInfo(string name, int bytePosition, int index) {
			this.Name = name;
			this.BytePosition = bytePosition;
			this.Index = index;
		}
	}
}
