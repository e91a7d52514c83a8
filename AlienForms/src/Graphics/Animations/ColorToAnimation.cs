/*
 * Animates a color between two values on a visual element by running Xamarin.Forms' named
 * animation with an interpolating transform and wrapping completion in a task. Because the name is
 * shared, CancelAnimation stops it.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace AlienForms.Graphics.Animations
{
    internal static class ColorToAnimation
    {
        public static Task<bool> ColorTo(
          this VisualElement self, Color fromColor, Color toColor, Action<Color> callback, uint length = 250, Easing easing = null)
        {
            // Each RGBA channel moves linearly with the eased progress t, so at t = 0.5 from black
            // to white every color channel is 0.5.
            return ColorAnimation(self, "ColorTo", t => Color.FromRgba(
                fromColor.R + t * (toColor.R - fromColor.R),
                fromColor.G + t * (toColor.G - fromColor.G),
                fromColor.B + t * (toColor.B - fromColor.B),
                fromColor.A + t * (toColor.A - fromColor.A)), callback, length, easing);
        }

        public static void CancelAnimation(this VisualElement self)
        {
            self.AbortAnimation("ColorTo");
        }

        static Task<bool> ColorAnimation(VisualElement element, string name, Func<double, Color> transform, Action<Color> callback,
          uint length, Easing easing)
        {
            easing = easing ?? Easing.Linear;
            var taskCompletionSource = new TaskCompletionSource<bool>();

            // Frames are requested every 16 milliseconds. The task completes with the flag Xamarin
            // passes on finish, which is true when the animation was aborted.
            element.Animate<Color>(name, transform, callback, 16, length, easing, (v, c) => taskCompletionSource.SetResult(c));
            return taskCompletionSource.Task;
        }
    }
}
