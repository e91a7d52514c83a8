/*
 * Mutable bundle of game search criteria: a signature and ply, a player, from and to bounds, and
 * boolean flags.
 */
namespace SolroRen.Chess.Database
{
    /// <summary>
    /// A default instance has every flag false and every number zero, including the signature.
    /// </summary>
    public struct GameFilter
    {
        public ulong signature;
        public int plySearch;
        public int player;
        public int from;
        public int to;
        public bool whiteGames;
        public bool blackGames;
        public bool wins;
        public bool draws;
        public bool loses;
        public bool position;
        public bool sort;
        public bool normalGames;
        public bool fastGames;
    }
}
