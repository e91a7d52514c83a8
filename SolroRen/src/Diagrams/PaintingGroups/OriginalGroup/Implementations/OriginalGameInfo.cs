/*
 * Holds one master game ready for display. Player names are cut down to surnames by
 * DatabaseNamesUtil, and three text rows are built once in the constructor from the surnames,
 * ratings, line and result. The header, firstBit, resolution and signature are stored as passed
 * in.
 */
using SolroRen.Chess.Database.FastGames;
using SolroRen.Util;

namespace SolroRen.Diagrams.PaintingGroups.OriginalGroup.Implementations
{
    public class OriginalGameInfo : IGameInfo
    {
        public string White { get; }
        public string Black { get; }
        public string Year { get; }
        public string Result { get; }
        public string Line { get; }
        public string ShortDescriptionRow { get; }
        public string LongDescriptionRow { get; }
        public string LineRow { get; }
        public IFastGameHeader Header { get; }
        public int FirstBit { get; }
        public int Resolution { get; }
        public ulong Signature { get; }

        public OriginalGameInfo(string white, string black, int whiteRating, int blackRating, string year, string result, string line, IFastGameHeader fgh, int firstBit, int resolution, ulong signature)
        {
            White = DatabaseNamesUtil.GetSurname(white);
            Black = DatabaseNamesUtil.GetSurname(black);
            Year = year;
            Result = result;
            Line = line;

            // Ratings appear only in LongDescriptionRow, for example "<white surname> 2750 -
            // <black surname> 2600". LineRow reads like "e4 e5... 1-0".
            ShortDescriptionRow = White + " - " + Black;
            LongDescriptionRow = string.Format("{0} {1} - {2} {3}", White, whiteRating, Black, blackRating);
            LineRow = Line + "... " + Result;

            Header = fgh;
            FirstBit = firstBit;
            Resolution = resolution;
            Signature = signature;
        }
    }
}
