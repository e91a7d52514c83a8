namespace SolroRen.Chess.Nibblers
{
    /// <summary>
    /// Ordering of candidate moves; each pair sorts the same measure in opposite directions.
    /// </summary>
    enum CandidateSortingMethod
    {
        EarlyFirst,         // move number
        LateFirst,          // move number
        ForcingFirst,       // probability of giving check
        NotForcingFirst,    // probability of giving check
        BroadFirst,         // number of legal replies
        NarrowFirst         // number of legal replies 
    };
}
