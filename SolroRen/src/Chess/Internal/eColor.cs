namespace SolroRen.Chess.Internal
{
    /// <summary>
    /// The side to move as the rules code it.
    /// </summary>
    public enum eColor
    {
        White = 0,
        Black = 1
    }
}
