/*
 * Supplies objects by running the behavior's search with the method fixed at construction. The
 * request argument is ignored.
 */
using SolroRen.Chess.BehaviorModelling;
using SolroRen.Chess.BehaviorModelling.ArrowProviders.Factories;
using SolroRen.Misc;
using SolroRen.Presenters;
using System.Threading.Tasks;

namespace SolroRen.Diagrams.ObjectProviders
{
    public class ArrowObjectProvider : IObjectProvider
    {
        private readonly Behavior _behavior;
        private readonly ITempDictionary _tempDictionary;
        private readonly OpeningObjectMethod _method;
        public ArrowObjectProvider(ITempDictionary tempDictionary, Behavior behavior, OpeningObjectMethod method)
        {
            _tempDictionary = tempDictionary;
            _behavior = behavior;
            _method = method;
        }
        public Task<object> RequestItemAsync(object _)
        {
            // The task from SearchAsync is returned directly, so every request calls SearchAsync
            // again instead of reusing an earlier result.
            return _behavior.SearchAsync(_method);
        }
    }
}
