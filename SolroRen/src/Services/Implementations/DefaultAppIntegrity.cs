using SolroRen.Chess.Engines;
using SolroRen.Download.DataFiles.FileHosting;

namespace SolroRen.Services.Implementations
{
    /// <summary>
    /// An engine problem while no engine is installed; a data-files problem while any data file
    /// is missing or not of its size. Both are checked anew on every read.
    /// </summary>
    public class DefaultAppIntegrity : IAppIntegrity
    {
        private readonly IEngineProvider _engineProvider;

        public DefaultAppIntegrity(IEngineProvider engineProvider)
        {
            _engineProvider = engineProvider;
        }

        public bool HasIntegrityProblem => EngineIntegrityProblem || DataFilesIntegrityProblem;

        public bool EngineIntegrityProblem => _engineProvider.AvailableEngines.Count == 0;

        public bool DataFilesIntegrityProblem => FileListProviderFactory.Instantiate().GetFilesToDownload().Count > 0;
    }
}
