namespace SolroRen.Chess.Internal.RulesCommons
{
    /// <summary>
    /// Packs a move as start &lt;&lt; 16 | end &lt;&lt; 8 | extra; the extra code sits in the
    /// low 8 bits.
    /// </summary>
    public static class MoveBuilder
    {
        public static int BuildMove(int start, int end, int extra)
        {
            return start << 16 | end << 8 | extra;
        }

        public static int GetMoveStart(int move)
        {
            return move >> 16 & 0x3F;
        }

        public static int GetMoveEnd(int move)
        {
            return move >> 8 & 0x3F;
        }

        public static int GetMoveExtra(int move)
        {
            return move & 0xFF;
        }

        /// <summary>
        /// Like GetMoveStart, but a castling code gives the king's start square.
        /// </summary>
        public static int GetStartSquare(int move)
        {
            switch (move)
            {
                case Constants.WhiteKingCastling:
                case Constants.WhiteQueenCastling:
                    return Constants.WhiteKsc;
                case Constants.BlackKingCastling:
                case Constants.BlackQueenCastling:
                    return Constants.BlackKsc;
                default:
                    return GetMoveStart(move);
            }
        }

        /// <summary>
        /// Like GetMoveEnd, but a castling code gives the king's end square.
        /// </summary>
        public static int GetEndSquare(int move)
        {
            switch (move)
            {
                case Constants.WhiteKingCastling:
                    return Constants.WhiteKec;
                case Constants.WhiteQueenCastling:
                    return Constants.WhiteQec;
                case Constants.BlackKingCastling:
                    return Constants.BlackKec;
                case Constants.BlackQueenCastling:
                    return Constants.BlackQec;
                default:
                    return GetMoveEnd(move);
            }
        }

        public static bool IsSquare(int x, int y)
        {
            return x >= 0 && x < 8 && y >= 0 && y < 8;
        }

        public static int BuildSquare(int x, int y)
        {
            return 8 * y + x;
        }
    }
}
