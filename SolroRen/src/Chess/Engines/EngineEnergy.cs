/*
 * Three engine power levels; Unused is the zero default.
 */
namespace SolroRen.Chess.Engines
{
    public enum EngineEnergy { Unused, Low, High }
}
