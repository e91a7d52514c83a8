/*
 * Exposes an ICommand and the sponsor data it relates to, for a view to bind against.
 */
using System.Windows.Input;
using SolroRen.Misc.Configuration;

namespace AlienForms.CustomControls.ViewModels.Interfaces
{
    public interface IBottomAdViewModel
    {
        ICommand OnVisitLink { get; }
        ISponsorData SponsorData { get; }
    }
}
