namespace SolroRen.Chess.Moves.Implementations
{
    /// <summary>
    /// Keeps move strings as they are.
    /// </summary>
    public class NoTranslatingTranslator : IMoveTranslator
    {
        public string TranslateMove(string move)
        {
            return move;
        }
    }
}
