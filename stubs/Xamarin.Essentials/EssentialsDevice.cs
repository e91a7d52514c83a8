// Stand-in for Xamarin.Essentials (the served package only throws off a device): the hooks that
// connect it to the device program.
// - StorageFolder: the phone's storage, where Preferences and SecureStorage keep their files; set it
//   before the app starts (unset, they are kept in memory only).
// - Requested: raised with one line for each thing the app asks of the phone ("browser URI",
//   "email ADDRESS", "share-file PATH", "share-text TITLE URI-OR-TEXT"); the device shows it.
// The screen (DeviceDisplay) and the UI thread (MainThread) come from the Xamarin.Forms platform.
using System;

namespace Xamarin.Essentials
{
    public static class EssentialsDevice
    {
        public static string StorageFolder { get; set; }

        public static event Action<string> Requested;

        internal static void Request(string what)
        {
            Action<string> handler = Requested;
            if (handler == null)
                throw new FeatureNotSupportedException("Nothing on this device answers: " + what);
            handler(what);
        }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException(string message) : base(message)
        {
        }
    }
}
