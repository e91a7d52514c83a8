// Stand-in for Xamarin.Essentials' Preferences and SecureStorage (the served package only throws off
// a device): each keeps its values in one file in EssentialsDevice.StorageFolder, a line per key.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Only string and int values are kept here, whereas Xamarin.Essentials' Preferences also has
    /// bool, long, double, float and DateTime overloads, plus ContainsKey, Remove and Clear.
    /// </summary>
    public static class Preferences
    {
        private static readonly KeyValueFile Store = new KeyValueFile("preferences");

        public static string Get(string key, string defaultValue) => Store.Get(key) ?? defaultValue;

        public static int Get(string key, int defaultValue)
        {
            return int.TryParse(Store.Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;
        }

        public static void Set(string key, string value) => Store.Set(key, value);

        public static void Set(string key, int value) => Store.Set(key, value.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Values are written to the file as plain text, unlike Xamarin.Essentials, which encrypts them
    /// through the platform's key store.
    /// </summary>
    public static class SecureStorage
    {
        private static readonly KeyValueFile Store = new KeyValueFile("securestorage");

        /// <summary>
        /// Only a null key throws here; Xamarin.Essentials also throws ArgumentNullException for an
        /// empty or blank key, which this stub accepts.
        /// </summary>
        public static Task<string> GetAsync(string key) => Task.FromResult(Store.Get(key));

        public static Task SetAsync(string key, string value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            Store.Set(key, value);
            return Task.CompletedTask;
        }
    }

    /// <summary>Keys and values in a file, one "key TAB value" line each, tabs and line breaks escaped.</summary>
    internal class KeyValueFile
    {
        private readonly string _name;
        private readonly object _lock = new object();
        private Dictionary<string, string> _values;
        private string _folder;

        public KeyValueFile(string name)
        {
            _name = name;
        }

        public string Get(string key)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            lock (_lock)
                return Load().TryGetValue(key, out string value) ? value : null;
        }

        public void Set(string key, string value)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            lock (_lock)
            {
                Dictionary<string, string> values = Load();
                if (value == null)
                    values.Remove(key);
                else
                    values[key] = value;
                if (_folder == null)
                    return;
                var text = new StringBuilder();
                foreach (KeyValuePair<string, string> pair in values)
                    text.Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value)).Append('\n');
                Directory.CreateDirectory(_folder);
                File.WriteAllText(Path.Combine(_folder, _name), text.ToString());
            }
        }

        /// <summary>Reads the file again whenever the device has pointed the storage elsewhere.</summary>
        private Dictionary<string, string> Load()
        {
            string folder = EssentialsDevice.StorageFolder;
            if (_values != null && folder == _folder)
                return _values;
            _folder = folder;
            _values = new Dictionary<string, string>();
            string path = folder == null ? null : Path.Combine(folder, _name);
            if (path != null && File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0)
                        _values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                }
            }
            return _values;
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            var result = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length)
                {
                    result.Append(s[i]);
                    continue;
                }
                char c = s[++i];
                result.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return result.ToString();
        }
    }
}
