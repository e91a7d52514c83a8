/*
 * Shared string-keyed store for handing objects between parts of the app; every access locks on
 * the dictionary itself.
 */
namespace SolroRen.Misc.Implementations
{
    using System.Collections.Generic;

    public class DefaultTempDictionary : ITempDictionary
    {
        private readonly Dictionary<string, object> _dictionary = new Dictionary<string, object>();

        /// <summary>
        /// With removeKey true, the read and the removal happen under one lock, so two callers
        /// cannot both take the same value. A stored null comes back as null, not as defaultValue.
        /// </summary>
        public object GetTempData(string key, object defaultValue, bool removeKey)
        {
            lock (_dictionary)
            {
                if (!_dictionary.ContainsKey(key))
                {
                    return defaultValue;
                }

                var result = _dictionary[key];
                if (removeKey)
                {
                    _dictionary.Remove(key);
                }

                return result;
            }
        }

        public void SetTempData(string key, object data)
        {
            lock (_dictionary)
            {
                _dictionary[key] = data;
            }
        }
    }
}
