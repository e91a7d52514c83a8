/*
 * Adapts a delegate to IObjectPresenter: PresentAsync passes the item straight to the function and
 * returns its task without awaiting it.
 */
namespace SolroRen.Presenters.Implementations
{
    using System;
    using System.Threading.Tasks;

    public class SimpleActionPresenter : IObjectPresenter
    {
        private readonly Func<object, Task> _presentFunction;

        public SimpleActionPresenter(Func<object, Task> presentFunction)
        {
            _presentFunction = presentFunction;
        }

        public Task PresentAsync(object item)
        {
            return _presentFunction.Invoke(item);
        }
    }
}
