/*
 * Asynchronously supplies an item for a given navigation object; both the item and the navigation
 * object are untyped.
 */
using System.Threading.Tasks;

namespace SolroRen.Presenters
{
    public interface IObjectProvider
    { 
        Task<object> RequestItemAsync(object navigation);
    }
}
