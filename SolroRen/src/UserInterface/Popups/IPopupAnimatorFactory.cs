/*
 * Creates a popup animator for a given popup object and shading box.
 */
using SolroRen.Navigation;

namespace SolroRen.UserInterface.Popups
{
    public interface IPopupAnimatorFactory
    {
        IPopupAnimator GetInstance(IPopupObject popupObject, IShadingBox shadingBox);
    }
}
