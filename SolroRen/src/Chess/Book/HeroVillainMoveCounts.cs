/*
 * Immutable game counts for hero and villain, each split by colour, with Empty as a shared
 * all-zero instance. Constructor order is hero white, hero black, villain white, villain black.
 */
namespace SolroRen.Chess.Book
{
    public class HeroVillainMoveCounts
    {
        public static HeroVillainMoveCounts Empty = new HeroVillainMoveCounts(0, 0, 0, 0);

        public HeroVillainMoveCounts(int hw, int hb, int vw, int vb)
        {
            HeroWhite = hw;
            HeroBlack = hb;
            VillainWhite = vw;
            VillainBlack = vb;
        }

        public int HeroWhite { get; }
        public int VillainWhite { get; }
        public int HeroBlack { get; }
        public int VillainBlack { get; }
    }
}
