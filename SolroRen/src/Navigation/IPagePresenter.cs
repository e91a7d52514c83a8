/*
 * Sets up a target page using a commander dictionary and returns the shading box for that page.
 */
using SolroRen.UserInterface.Commands;

namespace SolroRen.Navigation
{
    public interface IPagePresenter
    {
        IShadingBox InitPage(TargetPage page, ICommanderDictionary dictionary);
    }
}
