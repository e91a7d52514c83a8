/*
 * Stores values under keys with AddKeyPair and returns them by key through GetValue.
 */
namespace SolroRen.Misc.Speed
{
    public interface ICache<TKey, TValue>
    {
        void         AddKeyPair( TKey key, TValue value );
        TValue       GetValue( TKey key );
    }
}
