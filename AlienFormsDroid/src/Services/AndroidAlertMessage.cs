/*
 * Shows IAlertMessage texts as Android toasts on the context given at construction. Short and Long
 * differ only in how long the toast stays.
 */
using Android.Content;
using Android.Widget;
using SolroRen.DependencyServices;

namespace AlienForms.Droid.Services
{
    /// <summary>
    /// Shows alert messages as toasts.
    /// </summary>
    internal class AndroidAlertMessage : IAlertMessage
    {
        private readonly Context _context;

        public AndroidAlertMessage(Context context)
        {
            _context = context;
        }

        public void Short(string message)
        {
            Toast.MakeText(_context, message, ToastLength.Short).Show();
        }

        public void Long(string message)
        {
            Toast.MakeText(_context, message, ToastLength.Long).Show();
        }
    }
}
