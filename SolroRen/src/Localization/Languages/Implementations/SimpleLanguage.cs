/*
 * Holds a language's display name and culture string, both set once in the constructor and
 * read-only afterwards.
 */
namespace SolroRen.Localization.Languages.Implementations
{
    public class SimpleLanguage : ILanguage
    {
        public string DisplayName { get; }
        public string CultureString { get; }

        public SimpleLanguage(string displayName, string cultureString)
        {
            DisplayName = displayName;
            CultureString = cultureString;
        }
    }
}
