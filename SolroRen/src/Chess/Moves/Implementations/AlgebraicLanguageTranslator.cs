using System.Text;

namespace SolroRen.Chess.Moves.Implementations
{
    /// <summary>
    /// Replaces the English piece letters R, N, B, Q, K of a move string with the five letters
    /// given in that order.
    /// </summary>
    public class AlgebraicLanguageTranslator : IMoveTranslator
    {
        private const string English = "RNBQK";
        private readonly string _letters;

        public AlgebraicLanguageTranslator(string RNBQK)
        {
            _letters = RNBQK;
        }

        public string TranslateMove(string move)
        {
            var result = new StringBuilder(move);
            for (var i = 0; i < result.Length; i++)
            {
                var index = English.IndexOf(result[i]);
                if (index >= 0)
                    result[i] = _letters[index];
            }

            return result.ToString();
        }
    }
}
