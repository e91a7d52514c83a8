/*
 * Prepares and presents a popup asynchronously; each of the two steps is given a commander
 * dictionary.
 */
using System.Threading.Tasks;
using SolroRen.Navigation;
using SolroRen.UserInterface.Commands;

namespace SolroRen.UserInterface.Popups
{
    public interface IPopupAnimator
    {
        Task PresentAsync(ICommanderDictionary commanderDictionary);
        Task PrepareAsync(ICommanderDictionary commanderDictionary);
    }
}
