using SolroRen.Chess.Internal;

namespace SolroRen.Chess.Engines
{
    /// <summary>
    /// Translates some string (usually the engine line) to another string.
    /// </summary>
    public interface ILineTranslator
    {
        /// <summary>
        /// Converts an engine line for the given position into display text.
        /// </summary>
        string Translate(ChessPosition position, string line);
    }
}
