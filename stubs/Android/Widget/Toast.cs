// Stand-in for Android's Toast: the device shows it as a "device:" line.
using System;
using Android.Content;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short,
        Long,
    }

    public class Toast
    {
        readonly string _text;
        readonly ToastLength _duration;

        Toast(string text, ToastLength duration)
        {
            _text = text;
            _duration = duration;
        }

        /// <summary>
        /// Context goes unused here; Android builds the toast's view from it.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text, duration);

        public void Show() => Console.WriteLine($"device: toast ({_duration.ToString().ToLowerInvariant()}) {_text}");
    }
}
