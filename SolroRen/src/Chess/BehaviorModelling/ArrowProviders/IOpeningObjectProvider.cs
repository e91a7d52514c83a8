/*
 * Declares a hint source that turns a book entry into a paintable object. The implementations here
 * return null when the entry has no hint.
 */
using SolroRen.Chess.BehaviorModelling.ArrowProviders.Factories;

namespace SolroRen.Chess.BehaviorModelling.ArrowProviders
{
    interface IOpeningObjectProvider
    {
        OpeningObjectMethod Method { get; }

        object GetObjectForPosition(int signatureIndex);
    }
}
