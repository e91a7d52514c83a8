/*
 * Exposes the tile items of a list as a sequence.
 */
using SolroRen.UserInterface.Common;
using System.Collections.Generic;

namespace SolroRen.UserInterface.Tiles
{
    public interface ITileList
    {
        IEnumerable<ITileItem> Items { get; }
    }
}
