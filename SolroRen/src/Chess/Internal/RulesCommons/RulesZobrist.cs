namespace SolroRen.Chess.Internal.RulesCommons
{
    /// <summary>
    /// Zobrist signature of a position, the key of the book and the game databases. The keys come
    /// from a fixed-seed SplitMix64 sequence; StartKey is chosen so that the start position gives
    /// 0xBD30FA2F18EFF554.
    /// </summary>
    public static class RulesZobrist
    {
        private const ulong StartKey = 0x1A1BF5090CB92E5DUL;

        private static readonly ulong[] PieceKeys = new ulong[16 * 64];
        private static readonly ulong[] CastlingKeys = new ulong[4];
        private static readonly ulong[] EnpassantKeys = new ulong[8];
        private static readonly ulong BlackToMoveKey;

        static RulesZobrist()
        {
            ulong state = 0x5EED0F5A1B0C0DE5UL;
            for (var i = 0; i < PieceKeys.Length; i++) PieceKeys[i] = Next(ref state);
            for (var i = 0; i < CastlingKeys.Length; i++) CastlingKeys[i] = Next(ref state);
            for (var i = 0; i < EnpassantKeys.Length; i++) EnpassantKeys[i] = Next(ref state);
            BlackToMoveKey = Next(ref state);
        }

        private static ulong Next(ref ulong state)
        {
            state += 0x9E3779B97F4A7C15UL;
            var z = state;
            z = (z ^ (z >> 30)) * 0xBF58476D1CE4E5B9UL;
            z = (z ^ (z >> 27)) * 0x94D049BB133111EBUL;
            return z ^ (z >> 31);
        }

        /// <summary>
        /// enpassant is the square behind the pawn that moved two steps, or -1.
        /// </summary>
        public static ulong GetSignature(int[] board, int castling, int enpassant, int sideToMove)
        {
            var signature = StartKey;
            for (var i = 0; i < 64; i++)
                if (board[i] != Constants.EmptySquare)
                    signature ^= PieceKeys[64 * board[i] + i];

            for (var i = 0; i < 4; i++)
                if ((castling & 1 << i) != 0)
                    signature ^= CastlingKeys[i];

            if (enpassant != -1)
                signature ^= EnpassantKeys[enpassant % 8];

            if (sideToMove == Constants.Black)
                signature ^= BlackToMoveKey;

            return signature;
        }
    }
}
