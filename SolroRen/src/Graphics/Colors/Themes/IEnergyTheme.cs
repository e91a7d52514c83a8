/*
 * Three platform colors, one each for Low, High and Stopped.
 */
namespace SolroRen.Graphics.Colors.Themes
{
    public interface IEnergyTheme<PlatformColor>
    {
        PlatformColor Low { get; }
        PlatformColor High { get; }
        PlatformColor Stopped { get; }
    }
}
