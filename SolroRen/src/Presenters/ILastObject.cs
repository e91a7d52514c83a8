/*
 * Exposes the last object held by the implementer, typed only as object.
 */
namespace SolroRen.Presenters
{
    public interface ILastObject
    {
        object LastObject { get; }

    }
}
