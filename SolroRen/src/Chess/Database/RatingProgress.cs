/*
 * Holds the rating and count bounds, float approximations and a list of `ChessYear` entries; it
 * has no behaviour of its own.
 */
using System.Collections.Generic;

namespace SolroRen.Chess.Database {
	public class RatingProgress {
		public int minRating;
		public int maxRating;
		public float minApproximation;
		public float maxApproximation;
		public int minCount;
		public int maxCount;
		public List<ChessYear> years = new List<ChessYear>();
	}
}
