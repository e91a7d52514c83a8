namespace SolroRen.Chess.Internal.RulesCommons
{
    /// <summary>
    /// Squares named Square&lt;column&gt;&lt;row&gt;, valued 8 * row + column.
    /// </summary>
    public enum Square
    {
        Square20 = 2,
        Square40 = 4,
        Square60 = 6,
        Square27 = 58,
        Square47 = 60,
        Square67 = 62
    }
}
