/*
 * Marks a type that offers its own back-button handler through one property.
 */
namespace SolroRen.Navigation
{
    public interface IBackButtonActionSupport
    {
        IBackButtonAction BackButtonAction { get; }
    }
}
