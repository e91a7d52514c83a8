/*
 * Extends a game header with FirstBit, Resolution and Value integers, plus a similarity
 * computation over a BitArray mask.
 */
using System.Collections;

namespace SolroRen.Chess.Database.FastGames
{
    public interface IFastGameWithResolution : IFastGameHeader
    {
        int FirstBit { get; }
        int Resolution { get; }
        int Value { get; }
        void ComputeSimilarityValue(BitArray mask);
    }
}
