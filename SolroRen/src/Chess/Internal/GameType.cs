namespace SolroRen.Chess.Internal
{
    /// <summary>
    /// Game types as GameHeader.GetType returns them.
    /// </summary>
    public enum GameType
    {
        CORRESPONDECE = 1
    }
}
