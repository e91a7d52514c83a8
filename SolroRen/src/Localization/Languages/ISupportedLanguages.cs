/*
 * Language list plus a settable current language.
 */
namespace SolroRen.Localization.Languages
{
    public interface ISupportedLanguages
    {
        ILanguage[] Languages { get; }
        ILanguage CurrentLanguage { get; set; }
    }
}
