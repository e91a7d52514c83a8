/*
 * A language with a display name and a culture string.
 */
namespace SolroRen.Localization.Languages
{
    public interface ILanguage
    {
        string DisplayName { get; }
        string CultureString { get; }
    }
}
