namespace SolroRen.Chess.Internal.RulesCommons
{
    /// <summary>
    /// The piece in the top 4 bits of a maneuver; the values are the board's piece codes.
    /// </summary>
    public enum Maneuver
    {
        WhiteKing = Constants.WhiteKing,
        BlackKing = Constants.BlackKing
    }
}
