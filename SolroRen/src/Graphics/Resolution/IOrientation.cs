/*
 * Screen orientation, three visibility flags, and an UpdateResolution call.
 */
namespace SolroRen.Graphics.Resolution
{
    public interface IOrientation
    {
        ScreenOrientation Orientation { get; }
        bool VerticalElementsVisibility { get; }
        bool HorizontalElementsVisibility { get; }
        bool VerticalIPhoneElementsVisibility { get; }
        void UpdateResolution();
    }
}
