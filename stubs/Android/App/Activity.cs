// Stand-in for Android's Activity: the lifecycle calls that the device makes as Android would.
using System;
using Android.Content;
using Android.OS;

namespace Android.App
{
    /// <summary>
    /// Only MainLauncher exists here, whereas the Xamarin.Android ActivityAttribute also offers
    /// properties such as Label, Icon and Theme.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
    }

    public class Activity : Context
    {
        public bool IsFinishing { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        protected virtual void OnRestart() { }

        public virtual void OnBackPressed() => Finish();

        /// <summary>
        /// In this stub Finish only sets IsFinishing, whereas on Android it also closes the
        /// activity, which then gets its stop and destroy callbacks.
        /// </summary>
        public void Finish() => IsFinishing = true;

        internal void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
        internal void PerformStart() => OnStart();
        internal void PerformStop() => OnStop();
        internal void PerformRestart() => OnRestart();
    }
}
