/*
 * Two button styles, standard and outline, each with primary, primary variant and on-primary
 * colors.
 */
namespace SolroRen.Graphics.Colors.Themes
{
    public interface IButtonImportanceTheme<PlatformColor>
    {
        PlatformColor StandardPrimary { get; }
        PlatformColor StandardPrimaryVariant { get; }
        PlatformColor StandardOnPrimary { get; }
        PlatformColor OutlinePrimary { get; }
        PlatformColor OutlinePrimaryVariant { get; }
        PlatformColor OutlineOnPrimary { get; }
    }
}
