/*
 * Maps one move string to another string, one move at a time.
 */
namespace SolroRen.Chess.Moves
{
    public interface IMoveTranslator
    {
        string TranslateMove(string move);
    }
}
