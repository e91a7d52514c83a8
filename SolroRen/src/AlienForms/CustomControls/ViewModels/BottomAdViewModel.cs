/*
 * Exposes sponsor data and a command that asks the link opener to open the sponsor's link,
 * ignoring the command argument.
 */
using System.Windows.Input;
using SolroRen.Misc.Configuration;
using SolroRen.Services;
using SolroRen.ViewModels.Commands;
using AlienForms.CustomControls.ViewModels.Interfaces;

namespace AlienForms.CustomControls.ViewModels;

public class BottomAdViewModel : IBottomAdViewModel
{
    public ISponsorData SponsorData { get; }

    public BottomAdViewModel(ISponsorData sponsorData, ILinkOpener linkOpener)
    {
        SponsorData = sponsorData;
        // The link is read from SponsorData each time the command runs, and the returned task is
        // not awaited.
        OnVisitLink = new SimpleCommand(e => { linkOpener.OpenLinkAsync(SponsorData.Link); });
    }

    public ICommand OnVisitLink { get; }
}
