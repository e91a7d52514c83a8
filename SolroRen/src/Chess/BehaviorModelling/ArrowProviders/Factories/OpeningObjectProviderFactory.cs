/*
 * Names the kinds of opening hints and maps three of them to providers that are each built once
 * over the same book and extended info. GetInstance returns the shared instance for LeelaTips,
 * Crossroads or EngineTricks. It returns null for Empty and Nibblers, which Behavior handles
 * before asking the factory.
 */
using SolroRen.Chess.BehaviorModelling.ArrowProviders.Implementations;
using SolroRen.Chess.Book;

namespace SolroRen.Chess.BehaviorModelling.ArrowProviders.Factories
{
    public enum OpeningObjectMethod
    {
        Empty,
        LeelaTips,
        EngineTricks,
        Crossroads,
        Nibblers
    }

    internal class OpeningObjectProviderFactory
    {
        readonly LeelaTipsOpeningObjectProvider _leelaTips;
        readonly CrossroadsTipsOpeningObjectProvider _crossroads;
        readonly TricksOpeningObjectProvider _tricks;

        public OpeningObjectProviderFactory(IBitTree book, IExtendedBookInfo ebi)
        {
            // Each provider creates its own Rules object, so they don't share position state.
            _leelaTips = new LeelaTipsOpeningObjectProvider(ebi, book);
            _crossroads = new CrossroadsTipsOpeningObjectProvider(ebi, book);
            _tricks = new TricksOpeningObjectProvider(ebi, book);
        }

        public IOpeningObjectProvider GetInstance(OpeningObjectMethod method)
        {
            switch (method)
            {
                case OpeningObjectMethod.LeelaTips:
                    return _leelaTips;
                case OpeningObjectMethod.Crossroads:
                    return _crossroads;
                case OpeningObjectMethod.EngineTricks:
                    return _tricks;
            }

            return null;
        }
    }
}
