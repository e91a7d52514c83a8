/*
 * Orders game indices for one player, reading header data from the database on every comparison:
 * games where that player has white sort first, and within each group later years come before
 * earlier ones.
 */
using SolroRen.Chess.Database;
using System.Collections.Generic;

namespace SolroRen.Comparers
{
    public class GameComparer : IComparer<int>
    {
        public IGameDatabase database;
        public int player;
        public GameComparer(IGameDatabase db, int pl)
        {
            database = db;
            player = pl;
        }
        public int Compare(int a, int b)
        {
            ulong headerDataA = database.GetHeaderData(a);
            ulong headerDataB = database.GetHeaderData(b);
            bool playerIsWhiteA = GameHeader.GetWhite(headerDataA) == player;
            bool playerIsWhiteB = GameHeader.GetWhite(headerDataB) == player;
            if (playerIsWhiteA && !playerIsWhiteB)
                return -1;
            if (!playerIsWhiteA && playerIsWhiteB)
                return 1;
            int aYear = GameHeader.GetYear(headerDataA);
            int bYear = GameHeader.GetYear(headerDataB);
            if (aYear == bYear)
                return 0;
            // Example: with the same colour, years 1995 and 2001 return 1, so the 2001 game sorts
            // ahead.
            if (aYear < bYear)
                return 1;
            return -1;
        }
    }
}
