/*
 * Holds one move's tablebase values in public mutable fields, with an empty constructor and a copy
 * constructor that yields an independent duplicate.
 */
namespace SolroRen.Chess.Tablebases
{
    /// <summary>
    /// Syzygy DTZ and DTM and WDL for single move
    /// </summary>
    public class SyzygyMoveInfo
    {
        public int moveID;
        public int dtz;
        public int dtm;
        public int wdl;
        public bool isConversion;

        public SyzygyMoveInfo()
        {            
        }

        /// <summary>
        /// Copies all five value fields, so later edits to either object leave the other unchanged;
        /// a null source throws NullReferenceException.
        /// </summary>
        public SyzygyMoveInfo(SyzygyMoveInfo source)
        {
            moveID = source.moveID;
            dtz = source.dtz;
            dtm = source.dtm;
            wdl = source.wdl;
            isConversion = source.isConversion;
        }
    }
}
