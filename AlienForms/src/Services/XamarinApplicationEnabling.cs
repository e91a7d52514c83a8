/*
 * Disables the app's main page while any caller holds a disable request. Nested requests are
 * counted, so the page comes back only when each one has been matched by an enable. An enable with
 * none outstanding throws.
 */
using SolroRen.Services;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AlienForms.Services
{
    internal class XamarinApplicationEnabling : IAppEnabling
    {
        /// <summary>
        /// Number of outstanding disable requests; zero means enabled.
        /// </summary>
        private int _counter = 0;

        public bool IsEnabled()
        {
            return _counter == 0;
        }

        public void SetEnabled(bool enabled)
        {
            if (enabled)
            {
                if (_counter == 0)
                {
                    throw new Exception("App tried to enable in already enabled state.");
                }
                
                _counter--;

                // Example: two disables raise the count to 2, and the page is disabled on the
                // first. One enable leaves 1 with the page still disabled; the second reaches 0
                // and re-enables it.
                if (_counter == 0)
                {
                    EnablePage(true);
                }
            }
            else
            {
                _counter++;

                if (_counter == 1)
                {
                    EnablePage(false);
                }
            }
        }

        private void EnablePage(bool enabled)
        {
            Page topPage = Application.Current.MainPage;

            if (topPage != null)
            {
                if (MainThread.IsMainThread)
                {
                    topPage.IsEnabled = enabled;
                }
                else
                {
                    MainThread.BeginInvokeOnMainThread(() => topPage.IsEnabled = enabled);
                }
            }
        }
    }
}
