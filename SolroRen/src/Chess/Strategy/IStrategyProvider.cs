/*
 * Exposes CompressedAnalysis, an async TryInitAsync, analysis reading by signature index and a
 * sorted PlanInfo list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SolroRen.Chess.Strategy
{
    public interface IStrategyProvider
    {
        CompressedAnalysis CompressedAnalysis { get; }
        Task TryInitAsync();
        void ReadAnalysis(int signatureIndex);
        List<PlanInfo> SortAnalysis(int originalIndex);
    }
}
