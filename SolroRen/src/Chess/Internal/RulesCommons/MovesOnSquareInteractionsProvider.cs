using System.Collections.Generic;

namespace SolroRen.Chess.Internal.RulesCommons
{
    public static class MovesOnSquareInteractionsProvider
    {
        /// <summary>
        /// Fills result with the indices of the moves that start on the square and returns true;
        /// when none does, with the indices of those that end on it, and returns false.
        /// </summary>
        public static bool GetMovesInteractingOnSquare(int[] moves, int square, List<int> result)
        {
            result.Clear();
            for (var i = 0; i < moves.Length; i++)
                if (MoveBuilder.GetStartSquare(moves[i]) == square)
                    result.Add(i);

            if (result.Count > 0)
                return true;

            for (var i = 0; i < moves.Length; i++)
                if (MoveBuilder.GetEndSquare(moves[i]) == square)
                    result.Add(i);

            return false;
        }
    }
}
