using System.Collections.Generic;

namespace SolroRen.UserInterface.Commands.Implementations
{
    /// <summary>
    /// The dictionary one run of an animated command shares between its parts. All access is
    /// locked, because the parts run on different threads.
    /// </summary>
    public class DefaultCommanderDictionary : ICommanderDictionary
    {
        private readonly Dictionary<string, object> _dictionary = new Dictionary<string, object>();

        public void SetValue(string key, object value)
        {
            lock (_dictionary)
            {
                _dictionary[key] = value;
            }
        }

        public bool HasValue(string key)
        {
            lock (_dictionary)
            {
                return _dictionary.ContainsKey(key);
            }
        }

        public object GetValue(string key, object defaultValue)
        {
            lock (_dictionary)
            {
                return _dictionary.TryGetValue(key, out var value) ? value : defaultValue;
            }
        }

        public void Clear()
        {
            lock (_dictionary)
            {
                _dictionary.Clear();
            }
        }
    }
}
