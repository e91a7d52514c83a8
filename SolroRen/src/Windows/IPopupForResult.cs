/*
 * Offers steps to show a popup, wait for its result as a commander dictionary, and wait for its
 * pop to complete.
 */
using System.Threading.Tasks;
using SolroRen.UserInterface.Commands;

namespace SolroRen.Windows
{
    public interface IPopupForResult
    {
        Task ShowPopupAsync();
        Task<ICommanderDictionary> WaitForResultAsync();
        Task PopCompletedAsync();
    }
}
