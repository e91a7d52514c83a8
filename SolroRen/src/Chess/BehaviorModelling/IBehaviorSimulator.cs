/*
 * Declares a simulation run from a start entry, and lookup of entries by their rank once it has
 * run.
 */
using System.Threading.Tasks;

namespace SolroRen.Chess.BehaviorModelling
{
    interface IBehaviorSimulator
    {
        Task SimulateAsync(int startSignatureIndex);
        int GetEntryFromIndex(int indexInSortedArray);
    }
}
