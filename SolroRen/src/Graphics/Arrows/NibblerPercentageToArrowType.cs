namespace SolroRen.Graphics.Arrows
{
    public static class NibblerPercentageToArrowType
    {
        /// <summary>
        /// Each band of five percent maps to one arrow type: 1-5 gives type 0, 6-10 gives type 1,
        /// 11-15 gives type 2, and above 80 stays Nibbler80. Zero or negative input gives Green.
        /// </summary>
        public static ArrowType Get(int percentage)
        {
            if (percentage < 1)
            {
                return ArrowType.Green;
            }

            return (ArrowType)System.Math.Min((percentage - 1) / 5, (int)ArrowType.Nibbler80);
        }

        /// <summary>
        /// Returns the top of the type's band, so type 2 gives 15, which Get maps back to type 2.
        /// </summary>
        public static int Get(ArrowType type)
        {
            return ((int) type + 1) * 5;
        }
    }
}
