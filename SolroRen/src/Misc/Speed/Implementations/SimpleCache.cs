/*
 * Bounded key-value cache that keeps keys in most-recently-written order and drops the
 * oldest-written key when it is full.
 */
namespace SolroRen.Misc.Speed.Implementations
{
    using System.Collections.Generic;

    public class SimpleCache<TKey, TValue> : ICache<TKey,TValue>
    {
        private readonly int _keepValues;
        private readonly Dictionary<TKey,TValue> _dictionary;
        private readonly List<TKey> _keysOrder;

        public SimpleCache(int keepValues)
        {
            _keepValues = keepValues;
            _dictionary = new Dictionary<TKey, TValue>();
            _keysOrder = new List<TKey>();
        }

        /// <summary>
        /// Order changes only on writes, not on GetValue. With keepValues 2: adding A then B gives
        /// [B, A]; adding A again gives [A, B]; adding C evicts B, giving [C, A]. With keepValues
        /// 0, the first add indexes -1 and throws.
        /// </summary>
        public void AddKeyPair(TKey key, TValue value)
        {
            if (_dictionary.ContainsKey(key))
            {
                _keysOrder.Remove(key);
                _keysOrder.Insert(0,key);
                _dictionary[key] = value;
                return;
            }

            if (_keysOrder.Count == _keepValues)
            {
                _dictionary.Remove(_keysOrder[_keepValues-1]);
                _keysOrder.RemoveAt(_keepValues-1);
            }
            
            _dictionary.Add(key, value);
            _keysOrder.Insert(0,key);
        }

        public TValue GetValue(TKey key)
        {
            if (_dictionary.TryGetValue(key, out var value))
            {
                return value;
            }

            return default;
        }
    }
}
