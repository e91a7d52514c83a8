/*
 * Queues actions onto the Xamarin.Forms main thread and returns without waiting for them to run.
 */
using SolroRen.Services;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AlienForms.Services
{
    internal class XamarinUserInterfaceRunner : IUserInterfaceRunner
    {
        public void RunOnUIThread(Action a)
        {
            Device.BeginInvokeOnMainThread(a);
        }
    }
}
