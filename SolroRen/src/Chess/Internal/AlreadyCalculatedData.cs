namespace SolroRen.Chess.Internal
{
    /// <summary>
    /// Enumeration modes passed to IRules.EnumerateMoves.
    /// </summary>
    public enum AlreadyCalculatedData
    {
        Algebraic = 1
    }
}
