/*
 * Exposes the toolbar of a type that supports one.
 */
namespace SolroRen.UserInterface.Toolbar
{
    public interface IToolbarSupport
    {
        IToolbar Toolbar { get; }
    }
}
