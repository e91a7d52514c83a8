using System.Linq;
using SolroRen.Localization.Texts;
using SolroRen.Services;

namespace SolroRen.Localization.Languages.Implementations
{
    /// <summary>
    /// English, Russian and Armenian. The chosen language is kept in the preferences and set for
    /// CommonTexts, on construction and on every change; English until one is chosen.
    /// </summary>
    public class SimpleSupportedLanguages : ISupportedLanguages
    {
        private const string KeyName = "global_language";
        private readonly IPreferences _preferences;
        private ILanguage _currentLanguage;

        public ILanguage[] Languages { get; } =
        {
            new SimpleLanguage("English", "en-US"),
            new SimpleLanguage("Русский", "ru-RU"),
            new SimpleLanguage("Հայերեն", "hy-AM")
        };

        public ILanguage CurrentLanguage
        {
            get => _currentLanguage;
            set
            {
                _currentLanguage = value;
                CommonTexts.CultureString = value.CultureString;
                _preferences.WriteString(KeyName, value.CultureString);
            }
        }

        public SimpleSupportedLanguages(IPreferences preferences)
        {
            _preferences = preferences;
            string cultureString = preferences.ReadString(KeyName, Languages[0].CultureString);
            _currentLanguage = Languages.FirstOrDefault(language => language.CultureString == cultureString) ?? Languages[0];
            CommonTexts.CultureString = _currentLanguage.CultureString;
        }
    }
}
