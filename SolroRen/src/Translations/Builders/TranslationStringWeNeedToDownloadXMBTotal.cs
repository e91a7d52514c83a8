using SolroRen.Localization.Texts;

namespace SolroRen.Translations.Builders
{
    public static class TranslationStringWeNeedToDownloadXMBTotal
    {
        /// <summary>
        /// The size is given in bytes and shown in whole megabytes, rounded up.
        /// </summary>
        public static string Get(int totalSize)
        {
            long megabytes = ((long)totalSize + 1048575) / 1048576;
            return string.Format(CommonTexts.Translate("We need to download {0} MB in total", "Всего нужно загрузить {0} МБ", "Ընդամենը պետք է ներբեռնել {0} ՄԲ"), megabytes);
        }
    }
}
