/*
 * Single Free method; IEngine and IPlayerBase both extend this interface.
 */
namespace SolroRen.Misc
{
    public interface IFreeResources
    {
        void Free();
    }
}
