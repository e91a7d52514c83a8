/*
 * Exposes exactly two shared instances, White and Black, and the private constructor allows no
 * others. FromBoolean maps true to White and false to Black, so orientations can be compared by
 * reference.
 */
using System;

namespace SolroRen.Graphics.Board.Implementations
{
	public class BoardOrientation : IBoardOrientation
	{
		public static BoardOrientation White { get; } = new BoardOrientation(true);

		public static BoardOrientation Black { get; } = new BoardOrientation(false);

		public static BoardOrientation FromBoolean(Boolean lookingOnWhite)
        {
            return lookingOnWhite ? White : Black;
        }

		public bool LookingOnWhite { get; }

		private BoardOrientation(bool lookingOnWhite)
		{
			LookingOnWhite = lookingOnWhite;
		}
	}
}
