/*
 * Declares two presentation contracts. The internal helper has separate asynchronous prepare and
 * present steps, each given a commander dictionary, and the public presenter takes any object to
 * present.
 */
using System.Threading.Tasks;
using SolroRen.UserInterface.Commands;

namespace SolroRen.Presenters
{
    internal interface IObjectAnimatedCommanderHelper
    {
        Task PrepareObjectAsync(ICommanderDictionary commanderDictionary);
        Task PresentObjectAsync(ICommanderDictionary commanderDictionary);
    }

    public interface IObjectPresenter
    {
        Task PresentAsync(object item);
    }
}
