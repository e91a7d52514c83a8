namespace SolroRen.Graphics.Arrows
{
    /// <summary>
    /// Description of an arrow type that indictes how it is to be drawn.
    /// It also stores the color of the arrow.
    /// </summary>
    public enum ArrowType
    {
        /// <summary>
        /// Values zero to six are the basic arrow types and also the first nibbler levels.
        /// </summary>
        Green = 0,
        Red = 1,
        LcTip = 2,          // lc0 tip
        GameMove = 3,
        Trick = 4,          // A special trick from Alexandria's database
        Strategy = 5,       // A strategy tip
        Crossroads = 6,     // Crossroad scanner

        // Nibblers
        Nibbler5 = Green,
        Nibbler10 = Red,
        Nibbler15 = LcTip,
        Nibbler20 = GameMove,
        Nibbler25 = Trick,
        Nibbler30 = Strategy,
        Nibbler35 = Crossroads,

        /// <summary>
        /// Levels above 35 continue with new values from seven onward.
        /// </summary>
        Nibbler40 = 7,
        Nibbler45 = 8,
        Nibbler50 = 9,
        Nibbler55 = 10,
        Nibbler60 = 11,
        Nibbler65 = 12,
        Nibbler70 = 13,
        Nibbler75 = 14,
        Nibbler80 = 15,
    }
}
