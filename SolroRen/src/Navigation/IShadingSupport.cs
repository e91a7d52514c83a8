/*
 * Exposes the shading box of a type that supports shading.
 */
namespace SolroRen.Navigation
{
    public interface IShadingSupport
    {
        IShadingBox ShadingBox { get; }
    }
}
