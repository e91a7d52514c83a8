/*
 * Reports integrity problems for the app as a whole, and separately for the engine and for the
 * data files.
 */
namespace SolroRen.Services
{
    public interface IAppIntegrity
    {
        bool HasIntegrityProblem { get; }
        bool EngineIntegrityProblem { get; }
        bool DataFilesIntegrityProblem { get; }

    }
}
