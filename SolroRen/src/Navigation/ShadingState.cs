/*
 * Lists the three shading levels a shading box can be switched to: invisible, partial and visible.
 */
namespace SolroRen.Navigation
{
    public enum ShadingState
    {
        Invisible,
        Partial,
        Visible
    }
}
