/*
 * Wide button height and corner radius, each as an int and a float.
 */
namespace SolroRen.Graphics.Resolution
{
    public interface IButtonSizing
    {
        int WideButtonHeight { get; }
        float WideButtonHeightF { get; }
        int WideButtonCornerRadius { get; }
        float WideButtonCornerRadiusF { get; }
    }
}
