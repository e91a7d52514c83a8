/*
 * Sorts engine entries by display name with string.CompareTo, clamping the result to -1, 0 or 1;
 * paths are ignored.
 */
using System.Collections.Generic;

namespace AlienForms.Droid.Services.UCI
{
    internal class EngineTrustComparer : IComparer<EngineResolve>
    {
        public int Compare(EngineResolve a, EngineResolve b)
        {
            int nameTrust = a.Name.CompareTo(b.Name);
            if (nameTrust < 0) return -1;
            if (nameTrust > 0) return 1;

            return 0;
        }
    }
}
