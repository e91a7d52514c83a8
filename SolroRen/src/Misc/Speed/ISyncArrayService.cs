/*
 * Lets callers resize a typed item array by count and set items by index, and also frees
 * resources.
 */
namespace SolroRen.Misc.Speed
{
    public interface ISyncArrayService<T> : IFreeResources
    {
        void SetItemsCount(int newCount);
        void SetItem(int index, T value);
    }
}
