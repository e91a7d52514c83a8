using SolroRen.Chess.Engines;
using System.Collections.Generic;

namespace SolroRen.Chess.Engines
{
    /// <summary>
    /// Interface to manage the available chess engines and the currently selected one.
    /// </summary>
    public interface IEngineProvider
    {
        /// <summary>
        /// Rescans all available engines.
        /// </summary>
        void Refresh();

        /// <summary>
        /// Available engines
        /// </summary>
        List<IInstalledEngine> AvailableEngines { get; }

        /// <summary>
        /// Gets the name of the currently selected engine.
        /// </summary>
        string DesiredEngineName { get; }

        /// <summary>
        /// Gets a new engine instance, given a creation reason.
        /// </summary>
        IEngine GetEngine(EngineCreationReason creationReason);

        /// <summary>
        /// Assigns a new engine.
        /// </summary>
        void SetNewDesiredEngine(int index);
    }
}
