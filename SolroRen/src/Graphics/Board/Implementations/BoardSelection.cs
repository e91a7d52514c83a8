/*
 * Caches 65 shared selections, built once in the static constructor: one for each square 0..63,
 * plus -1 for no selection. Lookups read the cache at selection + 1, so equal selections share a
 * single instance.
 */
using SolroRen.Graphics.Arrows;
using System;

namespace SolroRen.Graphics.Board.Implementations
{
	public class BoardSelection : IBoardSelection
	{
		private static readonly BoardSelection[] _boardSelections;

		static BoardSelection()
		{
			_boardSelections = new BoardSelection[65];

			for (int i = 0; i < 65; i++)
			{
				_boardSelections[i] = new BoardSelection(i - 1);
			}
		}

		public static BoardSelection FromSelectedSquare(int selection)
		{
			// A selection of -1 maps to slot 0, which is NoSelection, and 63 maps to slot 64. A
			// value outside -1..63 falls outside the array.
			return _boardSelections[selection + 1];
		}

		public static BoardSelection NoSelection
        {
            get { return _boardSelections[0]; }
        }

		public int SelectedSquare { get; }

		private BoardSelection(int selectedSquare)
		{
			if (selectedSquare < -1 || selectedSquare > 63)
			{
				throw new Exception("Square selection out of bounds");
			}

			SelectedSquare = selectedSquare;
		}
	}
}
