// Stand-in for Rg.Plugins.Popup's navigation (the package is not served). PopupNavigation keeps the
// stack of shown popups on the UI thread; the device shows the top one.
// Hooks for the device program: PopupNavigation.Instance.PopupStack (top = last), and the Pushed
// and Popped events, raised on the UI thread once a popup has joined or left the stack (lay the
// screen out again then). Popup.Init and Popup.SendBackPressed are for the Android head.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        event EventHandler<PopupPage> Pushed;
        event EventHandler<PopupPage> Popped;
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
    }

    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupNavigationImpl();
    }

    internal class PopupNavigationImpl : IPopupNavigation
    {
        private readonly List<PopupPage> _stack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack => _stack.ToList();

        public event EventHandler<PopupPage> Pushed;
        public event EventHandler<PopupPage> Popped;

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            return OnMainThread(async () =>
            {
                if (page == null)
                    throw new ArgumentNullException(nameof(page));
                if (_stack.Contains(page))
                    throw new InvalidOperationException("The page has been pushed already.");
                page.Parent = Application.Current;
                _stack.Add(page);
                page.SendAppearingAnimationBegin();
                page.SendAppearing();
                Pushed?.Invoke(this, page);
                if (animate && page.Animation != null)
                    await page.Animation.Appearing(page.Content, page);
                page.SendAppearingAnimationEnd();
            });
        }

        public Task PopAsync(bool animate = true)
        {
            return OnMainThread(async () =>
            {
                PopupPage page = _stack.LastOrDefault();
                if (page == null)
                    throw new IndexOutOfRangeException("No popup page is shown.");
                page.SendDisappearingAnimationBegin();
                if (animate && page.Animation != null)
                    await page.Animation.Disappearing(page.Content, page);
                _stack.Remove(page);
                page.SendDisappearing();
                page.Parent = null;
                Popped?.Invoke(this, page);
                page.SendDisappearingAnimationEnd();
            });
        }

        private static Task OnMainThread(Func<Task> action)
        {
            if (!Device.IsInvokeRequired)
                return action();
            var done = new TaskCompletionSource<bool>();
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await action();
                    done.SetResult(true);
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task;
        }
    }
}

namespace Rg.Plugins.Popup
{
    using Rg.Plugins.Popup.Services;

    public static class Popup
    {
        /// <summary>Called by the Android head before Forms starts; nothing to set up here.</summary>
        public static void Init(object context)
        {
        }

        /// <summary>
        /// The back key: true when a popup took it (the top popup closes unless it keeps itself
        /// open); otherwise the handler runs and the result is false.
        /// </summary>
        public static bool SendBackPressed(Action backPressedHandler = null)
        {
            IReadOnlyList<PopupPage> stack = PopupNavigation.Instance.PopupStack;
            if (stack.Count > 0)
            {
                if (!stack[stack.Count - 1].SendBackButtonPressed())
                    Device.BeginInvokeOnMainThread(async () => await PopupNavigation.Instance.PopAsync());
                return true;
            }
            backPressedHandler?.Invoke();
            return false;
        }
    }
}
