/*
 * Builds one OriginalBookInfoPaintingGroup from the book data at construction and returns that
 * same instance for every request. InitAsync forwards to the group's InitAsync.
 */
using SolroRen.Chess.Book;
using SolroRen.Chess.Database;
using SolroRen.Chess.Internal;
using SolroRen.Diagrams.PaintingGroups.OriginalGroup;
using SolroRen.Presenters;
using System.Threading.Tasks;

namespace SolroRen.Diagrams.ObjectProviders
{
    public class OriginalBookInfoObjectProvider : IObjectProvider
    {
        private readonly OriginalBookInfoPaintingGroup _originalBookPaintingGroup;
        public OriginalBookInfoObjectProvider(IExtendedBookInfo ebi, IBitTree book, IMasterBase masterBase, IRules rules, int signatureIndex)
        {
            _originalBookPaintingGroup = new OriginalBookInfoPaintingGroup(ebi, book, masterBase, rules, signatureIndex);
        }
        public Task InitAsync()
        {
            return _originalBookPaintingGroup.InitAsync();
        }
        public Task<object> RequestItemAsync(object _)
        {
            // The group is returned without waiting for InitAsync, so callers that need it
            // initialized have to await InitAsync themselves.
            return Task.FromResult<object>(_originalBookPaintingGroup);
        }
    }
}
