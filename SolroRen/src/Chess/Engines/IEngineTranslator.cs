using SolroRen.Chess.Internal;

namespace SolroRen.Chess.Engines
{
    /// <summary>
    /// An interface for translating the string sent by the chess engine
    /// in the UCI format to something different, e.g. lc0 evaluation bar for Leela Chess Zero,
    /// plan-specific translator etc.
    /// </summary>
    public interface IEngineTranslator
    {
        /// <summary>
        /// Translates the engine string
        /// </summary>
        /// <param name="position">the UCI position sent to the engine before starting analysis</param>
        /// <param name="engineData">The string returned by the engine</param>
        void Translate(ChessPosition position, string engineData);
    }
}
