namespace SolroRen.Chess.Strategy
{
    /// <summary>
    /// Reads the maneuver code piece &lt;&lt; 12 | start &lt;&lt; 6 | end.
    /// </summary>
    public static class StrategyTranslations
    {
        public static void GetStartEnd(ushort maneuver, out int start, out int end)
        {
            start = (maneuver >> 6) & 63;
            end = maneuver & 63;
        }
    }
}
