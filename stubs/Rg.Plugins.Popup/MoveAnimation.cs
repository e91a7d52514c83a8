// Stand-in for Rg.Plugins.Popup's animations (the package is not served): MoveAnimation slides the
// popup's content in from an edge of the page and out to one, with the Forms animation engine.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Animations
{
    public interface IPopupAnimation
    {
        Task Appearing(View content, PopupPage page);
        Task Disappearing(View content, PopupPage page);
    }

    public enum MoveAnimationOptions
    {
        Center,
        Left,
        Right,
        Top,
        Bottom
    }

    public class MoveAnimation : IPopupAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public uint DurationIn { get; set; } = 300;
        public uint DurationOut { get; set; } = 300;
        public Easing EasingIn { get; set; } = Easing.Linear;
        public Easing EasingOut { get; set; } = Easing.Linear;
        public bool HasBackgroundAnimation { get; set; } = true;

        public async Task Appearing(View content, PopupPage page)
        {
            if (content == null)
                return;
            Point offset = Offset(PositionIn, page);
            content.TranslationX = offset.X;
            content.TranslationY = offset.Y;
            await content.TranslateTo(0, 0, DurationIn, EasingIn);
        }

        public async Task Disappearing(View content, PopupPage page)
        {
            if (content == null)
                return;
            Point offset = Offset(PositionOut, page);
            await content.TranslateTo(offset.X, offset.Y, DurationOut, EasingOut);
        }

        /// <summary>Where the content stands when it is off the page on the given side.</summary>
        private static Point Offset(MoveAnimationOptions position, PopupPage page)
        {
            switch (position)
            {
                case MoveAnimationOptions.Left: return new Point(-page.Width, 0);
                case MoveAnimationOptions.Right: return new Point(page.Width, 0);
                case MoveAnimationOptions.Top: return new Point(0, -page.Height);
                case MoveAnimationOptions.Bottom: return new Point(0, page.Height);
                default: return Point.Zero;
            }
        }
    }
}
