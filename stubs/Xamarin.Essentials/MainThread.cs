// Stand-in for Xamarin.Essentials' MainThread and DeviceDisplay (the served package only throws off
// a device): both take the device's UI thread and screen from the Xamarin.Forms platform.
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        public static bool IsMainThread => !Device.IsInvokeRequired;

        public static void BeginInvokeOnMainThread(Action action)
        {
            if (IsMainThread)
                action();
            else
                Device.BeginInvokeOnMainThread(action);
        }
    }

    public enum DisplayOrientation
    {
        Unknown,
        Portrait,
        Landscape
    }

    /// <summary>
    /// Unlike Xamarin.Essentials, this stub's DisplayInfo has no Rotation or RefreshRate, and its
    /// constructor takes no rotation.
    /// </summary>
    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density, DisplayOrientation orientation)
        {
            Width = width;
            Height = height;
            Density = density;
            Orientation = orientation;
        }

        /// <summary>In pixels.</summary>
        public double Width { get; }
        /// <summary>In pixels.</summary>
        public double Height { get; }
        public double Density { get; }
        public DisplayOrientation Orientation { get; }
    }

    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo
        {
            get
            {
                var info = Device.Info;
                DisplayOrientation orientation = info.CurrentOrientation.IsPortrait() ? DisplayOrientation.Portrait
                    : info.CurrentOrientation.IsLandscape() ? DisplayOrientation.Landscape : DisplayOrientation.Unknown;
                return new DisplayInfo(info.PixelScreenSize.Width, info.PixelScreenSize.Height, info.ScalingFactor, orientation);
            }
        }
    }
}
