/*
 * Vertical or Horizontal; Vertical is the zero default.
 */
namespace SolroRen.Graphics.Resolution
{
    public enum ScreenOrientation
    {
        Vertical,
        Horizontal
    }
}
