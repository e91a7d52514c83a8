/*
 * Reasons for requesting an engine; Standard is zero, the default value.
 */
namespace SolroRen.Chess.Engines
{
    public enum EngineCreationReason
    {
        Standard,
        Heumas,
        Candidates
    }
}
