namespace SolroRen.Chess.Internal.RulesCommons
{
    /// <summary>
    /// Codes shared by the rules. Squares are 8 * row + column with a1 = 0; white pieces have odd
    /// codes and black pieces even ones, so a piece belongs to the side to move when
    /// code % 2 != SideToMove.
    /// </summary>
    public static class Constants
    {
        public const int White = 0;
        public const int Black = 1;

        public const int EmptySquare = 0;
        public const int WhitePawn = 1;
        public const int BlackPawn = 2;
        public const int WhiteHorse = 3;
        public const int BlackHorse = 4;
        public const int WhiteBishop = 5;
        public const int BlackBishop = 6;
        public const int WhiteRook = 7;
        public const int BlackRook = 8;
        public const int WhiteQueen = 9;
        public const int BlackQueen = 10;
        public const int WhiteKing = 11;
        public const int BlackKing = 12;

        // Castling rights: C is the king side (h-file rook), D the queen side (a-file rook).
        public const int WhiteFlagC = 1;
        public const int WhiteFlagD = 2;
        public const int BlackFlagC = 4;
        public const int BlackFlagD = 8;

        // King start and end squares of castling.
        public const int WhiteKsc = 4;
        public const int WhiteKec = 6;
        public const int WhiteQec = 2;
        public const int BlackKsc = 60;
        public const int BlackKec = 62;
        public const int BlackQec = 58;

        public const int Square00 = 0;
        public const int Square70 = 7;
        public const int Square07 = 56;
        public const int Square77 = 63;

        // Extra codes of a move, kept in its low 8 bits.
        public const int NotSpecial = 0;
        public const int PromotionToQueen = 1;
        public const int PromotionToRook = 2;
        public const int PromotionToHorse = 3;
        public const int PromotionToBishop = 4;
        public const int Enpassant = 5;

        // Castling moves are stored as these codes; bit 24 is never set by MoveBuilder.BuildMove.
        public const int WhiteKingCastling = 1 << 24 | 1;
        public const int WhiteQueenCastling = 1 << 24 | 2;
        public const int BlackKingCastling = 1 << 24 | 3;
        public const int BlackQueenCastling = 1 << 24 | 4;

        // Results of a position for the side to move.
        public const int Continue = 0;
        public const int WhiteIsCheck = 1;
        public const int BlackIsCheck = 2;
        public const int WhiteIsCheckmate = 3;
        public const int BlackIsCheckmate = 4;
        public const int Stalemate = 5;

        // Enumeration modes; 0 enumerates all moves without their strings.
        public const int EnumerateAlgebraicMoves = 1;
        public const int DoNotEnumerateAlgebraicMoves = 2;
        public const int EnumerateFirstAlgebraicMoveOnly = 3;
    }
}
