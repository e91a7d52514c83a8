/*
 * Presents something asynchronously, taking no arguments and returning only a Task.
 */
using System.Threading.Tasks;

namespace SolroRen.Presenters {
    public interface IPresenter {
        Task Present();
    }
}
