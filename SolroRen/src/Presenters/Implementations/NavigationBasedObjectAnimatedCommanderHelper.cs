/*
 * Two-step helper for an animated command. PrepareObjectAsync fetches an object for the stored
 * navigation value and saves it in the command's shared dictionary, and PresentObjectAsync later
 * hands that saved object to the presenter.
 */
namespace SolroRen.Presenters.Implementations
{
    using SolroRen.UserInterface.Commands;
    using System.Threading.Tasks;

    public class NavigationBasedObjectAnimatedCommanderHelper : IObjectAnimatedCommanderHelper
    {
        #region Private fields
        private readonly IObjectProvider _objectProvider;
        private readonly IObjectPresenter _objectPresenter;
        private readonly object _navigation;
        #endregion
        #region Public constructors
        public NavigationBasedObjectAnimatedCommanderHelper(IObjectProvider objectProvider, IObjectPresenter objectPresenter, object navigation)
        {
            _objectPresenter = objectPresenter;
            _objectProvider = objectProvider;
            _navigation = navigation;
        }
        #endregion
        #region Public methods
        #region IObjectAnimatedCommanderHelper implementation
        public async Task PrepareObjectAsync(ICommanderDictionary commanderDictionary)
        {
            // The "ObjectToPresent" key must match the one PresentObjectAsync reads, and this call
            // must complete first. Otherwise the presenter receives whatever GetValue returns for
            // a missing key with null as the default.
            commanderDictionary.SetValue("ObjectToPresent", await _objectProvider.RequestItemAsync(_navigation));
        }

        public Task PresentObjectAsync(ICommanderDictionary commanderDictionary)
        {
            return _objectPresenter.PresentAsync(commanderDictionary.GetValue("ObjectToPresent", null));
        }
        #endregion
        #endregion
    }
}
