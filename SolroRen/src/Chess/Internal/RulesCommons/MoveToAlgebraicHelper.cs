/*
 * Builds short algebraic strings from packed moves. ToAlgebraic splits the move through
 * MoveBuilder and reads piece codes from a 64-entry board indexed with a1 = 0.
 * SamePieceAttackingSameSquare then disambiguates two such strings by inserting one character at
 * index 1.
 */
namespace SolroRen.Chess.Internal.RulesCommons
{
    /// <summary>
    /// English short algebraic notation (piece letters R, N, B, Q, K) without the check suffix.
    /// </summary>
    public static class MoveToAlgebraicHelper
    {
        /// <summary>
        /// Indexed by piece code, so white and black pieces of one kind map to the same letter.
        /// </summary>
        private const string PieceLetters = " PPNNBBRRQQKK";
        /// <summary>
        /// Indexed by a promotion's extra code, 1 to 4.
        /// </summary>
        private const string PromotionLetters = " QRNB";

        public static string ToAlgebraic(int move, int[] board)
        {
            // Castling codes carry no real squares, so they are matched before any square is read.
            switch (move)
            {
                case Constants.WhiteKingCastling:
                case Constants.BlackKingCastling:
                    return "O-O";
                case Constants.WhiteQueenCastling:
                case Constants.BlackQueenCastling:
                    return "O-O-O";
            }

            var start = MoveBuilder.GetMoveStart(move);
            var end = MoveBuilder.GetMoveEnd(move);
            var extra = MoveBuilder.GetMoveExtra(move);
            var piece = board[start];
            // En passant ends on an empty square, so its extra code marks the capture instead.
            var capture = board[end] != Constants.EmptySquare || extra == Constants.Enpassant;

            if (piece == Constants.WhitePawn || piece == Constants.BlackPawn)
            {
                // Example: a pawn from e5 (36) taking on d6 (43) gives exd6, and a promotion then
                // adds a suffix such as =Q.
                var result = capture ? FileOf(start) + "x" + SquareName(end) : SquareName(end);
                if (extra >= Constants.PromotionToQueen && extra <= Constants.PromotionToBishop)
                    result += "=" + PromotionLetters[extra];
                return result;
            }

            // Example: a knight (code 3) moving to f3 without capture gives Nf3.
            return PieceLetters[piece] + (capture ? "x" : "") + SquareName(end);
        }

        /// <summary>
        /// Two pieces of one kind reaching the same square: both strings get the start file after
        /// the piece letter, or the start rank when the files are the same.
        /// </summary>
        public static void SamePieceAttackingSameSquare(ref string a, ref string b, int moveA, int moveB)
        {
            var startA = MoveBuilder.GetMoveStart(moveA);
            var startB = MoveBuilder.GetMoveStart(moveB);

            // Example: knights on b1 and f1 both going to d2 give Nbd2 and Nfd2, while rooks on a1
            // and a5 going to a3 give R1a3 and R5a3.
            if (startA % 8 != startB % 8)
            {
                a = a.Insert(1, FileOf(startA));
                b = b.Insert(1, FileOf(startB));
            }
            else
            {
                a = a.Insert(1, RankOf(startA));
                b = b.Insert(1, RankOf(startB));
            }
        }

        private static string FileOf(int square)
        {
            return ((char)('a' + square % 8)).ToString();
        }

        private static string RankOf(int square)
        {
            // square / 8 is the row, with 0 for rank 1.
            return ((char)('1' + square / 8)).ToString();
        }

        private static string SquareName(int square)
        {
            return FileOf(square) + RankOf(square);
        }
    }
}
