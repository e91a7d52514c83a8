/*
 * Stores 64 four-bit values packed two per byte into 32 bytes, and GetPiece unpacks one value by
 * its index. EmptyBoard has no array and returns 0 for every index.
 */
using System;

namespace SolroRen.Graphics.Board.Implementations
{
	public class BoardPieces : IBoardPieces
    {
        private readonly byte[] _pieces;
        
		private BoardPieces() {}
		
		public BoardPieces(Int32[] pieces)
        {
            _pieces = new byte[32];
            // Index 2i goes in the low nibble and 2i+1 in the high nibble. For example, values 3
            // and 5 at indexes 0 and 1 give byte 0x53. Input needs at least 64 entries, each
            // within 0..15, for the packing to hold.
            for (int i = 0; i < 32; i++)
                _pieces[i] = (byte)(pieces[2 * i] | (pieces[2 * i + 1] << 4));
        }

		public static BoardPieces EmptyBoard { get; } = new BoardPieces();

		public int GetPiece(int squareIndex)
        {
            if (_pieces == null)
                return 0;
            // An even index reads the low nibble and an odd index reads the high one. For example,
            // index 1 of byte 0x53 gives 0x53 >> 4 = 5.
            if (squareIndex % 2 == 0)
                return _pieces[squareIndex / 2] & 0x0F;
            return _pieces[squareIndex / 2] >> 4;
        }

    }
}
