/*
 * Builds the engine count line in the current language: 3 gives "Engines available: 3", with no
 * plural forms.
 */
using SolroRen.Localization.Texts;

namespace SolroRen.Translations.Builders
{
    public static class TranslationStringNumberOfAvailableEnginesX
    {
        public static string Get(int numberOfEngines)
        {
            return CommonTexts.Translate("Engines available: ", "Доступно движков: ", "Հասանելի շարժիչներ՝ ") + numberOfEngines;
        }
    }
}
