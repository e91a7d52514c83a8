/*
 * Exposes the IAppEnabling instance of a type that supports enabling.
 */
namespace SolroRen.Services.Support
{
    public interface IAppEnablingSupport
    {
        IAppEnabling Enabling { get; }

    }
}
