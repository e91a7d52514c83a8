/*
 * Pairs a search method with an index into a sorted array. EmptySearch uses the Empty method and
 * index -1, a value no real array position can take, to stand for "no search".
 */
using SolroRen.Chess.BehaviorModelling.ArrowProviders.Factories;

namespace SolroRen.Chess
{
    class BehaviorSearch
    {
        public BehaviorSearch(OpeningObjectMethod searchType, int indexInSortedArray)
        {
            SearchType = searchType;
            IndexInSortedArray = indexInSortedArray;
        }
        public OpeningObjectMethod SearchType { get; }
        public int IndexInSortedArray { get; }
        public static BehaviorSearch EmptySearch { get; } = new BehaviorSearch(OpeningObjectMethod.Empty, -1);
    }
}
