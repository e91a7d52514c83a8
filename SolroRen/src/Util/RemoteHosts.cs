using System;

namespace SolroRen.Util
{
    /// <summary>
    /// Every fixed remote address is read through the setting REMOTE_HOSTS_BASE. Unset, an address
    /// stays as written and the DB source gives nothing; set (for example http://127.0.0.1:5080),
    /// https://HOST/PATH is read as BASE/HOST/PATH and the DB source is BASE/db/PATH.
    /// </summary>
    public static class RemoteHosts
    {
        const string SETTING = "REMOTE_HOSTS_BASE";

        static string Base => Environment.GetEnvironmentVariable(SETTING)?.TrimEnd('/');

        public static string Address(string url)
        {
            var root = Base;
            if (string.IsNullOrEmpty(root))
            {
                return url;
            }

            return root + "/" + url.Substring(url.IndexOf("://") + 3);
        }

        /// <summary>
        /// Null when the setting is unset.
        /// </summary>
        public static string DbAddress(string path)
        {
            var root = Base;
            return string.IsNullOrEmpty(root) ? null : root + "/db/" + path;
        }
    }
}
