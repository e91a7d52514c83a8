/*
 * Shows a popup through Rg.Plugins.Popup and exposes two tasks for its outcome: one for the result
 * dictionary and one for the pop. ShowPopupAsync must run first, because it creates both
 * completion sources. Each call replaces them, so tasks taken earlier stay tied to the previous
 * sources.
 */
using SolroRen.UserInterface.Commands;
using SolroRen.Windows;
using Rg.Plugins.Popup.Services;
using System.Threading.Tasks;

namespace AlienForms.Services 
{
    internal class XamarinPopupForResult : IPopupForResult
    {
        private TaskCompletionSource<ICommanderDictionary> _dictionaryCompletionSource;
        private TaskCompletionSource<bool> _popCompletionSource;
        public Task PopCompletedAsync()
        {
            return _popCompletionSource.Task;
            }

        public async Task ShowPopupAsync()
        {
            _dictionaryCompletionSource = new TaskCompletionSource<ICommanderDictionary>();
            _popCompletionSource = new TaskCompletionSource<bool>();

            Rg.Plugins.Popup.Pages.PopupPage popup = null;

            await PopupNavigation.Instance.PushAsync(popup);
        }

        public Task<ICommanderDictionary> WaitForResultAsync()
        {
            return _dictionaryCompletionSource.Task;
        }
    }
}
