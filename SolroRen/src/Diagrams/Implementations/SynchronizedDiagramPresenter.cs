/*
 * Forwards each diagram to a board presenter and then to an info presenter, awaiting each in turn.
 * It also remembers the last object it was given.
 */
using SolroRen.Presenters;
using System.Threading.Tasks;

namespace SolroRen.Diagrams.Implementations
{
    public class SynchronizedDiagramPresenter : IObjectPresenter, ILastObject
    {
        private readonly IObjectPresenter _boardPresenter;
        private readonly IObjectPresenter _infoPresenter;
        public object LastObject { get; private set; }
        public SynchronizedDiagramPresenter(IObjectPresenter boardPresenter, IObjectPresenter infoPresenter)
        {
            _boardPresenter = boardPresenter;
            _infoPresenter = infoPresenter;
        }
        public async Task PresentAsync(object diagram)
        {
            // LastObject is set before the null check, so a null diagram clears it without
            // presenting anything.
            LastObject = diagram;
            if (diagram == null)
                return;
            // Either presenter may be null, in which case it is skipped. The board presenter
            // always finishes before the info presenter starts.
            if (_boardPresenter != null)
                await _boardPresenter.PresentAsync(diagram);
            if (_infoPresenter != null)
                await _infoPresenter.PresentAsync(diagram);
        }
    }
}
