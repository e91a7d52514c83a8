/*
 * Three static lists shared by every caller, for culture names, cultureLCIDs values and flag
 * strings; instances hold no state.
 */
using System.Collections.Generic;

namespace AlienCore.Util
{
    class CountryPoints
    {
        public static List<string> cultureNames = new List<string>();
        public static List<int> cultureLCIDs = new List<int>();
        public static List<string> cultureFlags = new List<string>();

        public CountryPoints()
        {
        }
    }

}
