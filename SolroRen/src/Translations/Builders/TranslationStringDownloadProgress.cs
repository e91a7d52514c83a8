/*
 * Builds the download progress line in the current language: 42 gives "Downloading: 42 %", and the
 * number is shown as given, without clamping.
 */
using SolroRen.Localization.Texts;

namespace SolroRen.Translations.Builders
{
    public static class TranslationStringDownloadProgress
    {
        public static string Get(int percentage)
        {
            return CommonTexts.Translate("Downloading: ", "Загрузка: ", "Ներբեռնում՝ ") + percentage + " %";
        }
    }
}
