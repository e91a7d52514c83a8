using SolroRen.Misc;
using System.Collections.Generic;
using System.Threading.Tasks;
using SolroRen.Chess.Internal;

namespace SolroRen.Chess.Engines
{
    /// <summary>
    /// A common (standard) interface for chess engines.
    /// The properties of the engine, such as UCI configuration parameters, are managed by the
    /// UciEngine class.
    /// </summary>
    public interface IEngine : IFreeResources
    {
        /// <summary>
        /// Common engine control; output passes through the translator set before analysis starts.
        /// </summary>
        bool Initialized { get; }
        void SetTranslator(IEngineTranslator translator);
        void SetPlayingTranslator();
        void GoInfinite();
        Task<string> GoTime(int milliseconds);
        /// <summary>
        /// Sends candidate moves and returns the engine answer after the given time.
        /// </summary>
        Task<string> SendCandidates(List<string> heumasCandidates, int milliseconds);
        void SendUciLine();
        void SetEnergy(EngineEnergy energy);
        void SetMultiPV(int pvCount);
        /// <summary>
        /// Sets the position from the current rules state before a go command.
        /// </summary>
        void SetPosition(IRules rules);
        void Stop();
    }
}
