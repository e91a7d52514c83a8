/*
 * Stores ints and strings in Xamarin.Essentials Preferences under keys scoped to one user name, so
 * several users' settings can share one store without clashing.
 */
using SolroRen.Services;
namespace AlienForms.Services
{
    public class XamarinPreferences : IPreferences
    {
        private readonly string _userName;

        public XamarinPreferences(string userName)
        {
            // The separator is stored with the prefix. User "p1" and key "theme" give "p1_theme";
            // a null user name yields the prefix "_".
            _userName = userName + "_";
        }

        public int ReadInt(string key, int defaultValue)
        {
            return Xamarin.Essentials.Preferences.Get(_userName + key, defaultValue);
        }

        public string ReadString(string key, string defaultValue)
        {
            return Xamarin.Essentials.Preferences.Get(_userName + key, defaultValue);
        }

        public void WriteInt(string key, int value)
        {
            Xamarin.Essentials.Preferences.Set(_userName + key, value);
        }

        public void WriteString(string key, string value)
        {
            Xamarin.Essentials.Preferences.Set(_userName + key, value);
        }
    }
}
