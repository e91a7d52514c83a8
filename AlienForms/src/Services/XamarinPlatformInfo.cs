/*
 * Describes the running platform and maps each OperatingSystem value to presentation data: display
 * name, store link, store glyph, colour and store name. The constructor fixes Current from
 * Xamarin.Forms' RuntimePlatform. Every lookup takes a platform argument, so callers can describe
 * platforms other than the current one. Most lookups check Android, then iOS, and send everything
 * else to a fallback branch.
 */
using SolroRen.Graphics.Glyphs;
using SolroRen.Localization.Texts;
using SolroRen.Services.Platforms;
using System.Drawing;

namespace AlienForms.Services
{
    internal class XamarinPlatformInfo : IPlatformInfo
    {
        /// <summary>
        /// Detects the platform once. Anything other than Android or iOS counts as Windows.
        /// </summary>
        public XamarinPlatformInfo()
        {
            if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android)
            {
                Current = OperatingSystem.Android;
            }
            else if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
            {
                Current = OperatingSystem.Iphone;
            }
            else
            {
                Current = OperatingSystem.Windows;
            }
        }

        /// <summary>
        /// Set only in the constructor, so it stays fixed for the object's life.
        /// </summary>
        public OperatingSystem Current { get; } 

        public string GetDisplayName(OperatingSystem platform)
        {
            // Names are read from CommonTexts on each call rather than cached here.
            if (platform == OperatingSystem.Android)
            {
                return CommonTexts.AndroidOS;
            }
            else if (platform == OperatingSystem.Iphone)
            {
                return CommonTexts.IphoneOS;
            }
            else
            {
                // Every platform other than Android and iOS gets the Windows
                // name, glyph and colour.
                return CommonTexts.WindowsOS;
            }
        }

        public string GetStoreLink(OperatingSystem platform)
        {
            if (platform == OperatingSystem.Android)
            {
                return "https://play.google.com/store/apps/details?id=com.example.chessapp";
            }
            else
            {
                return "https://play.google.com/store/apps/details?id=com.example.chessapp";
            }
        }

        public GlyphFigure GetGlyphFigure(OperatingSystem platform)
        {
            if (platform == OperatingSystem.Android)
            {
                return GlyphFigure.GooglePlay;
            }
            else if (platform == OperatingSystem.Iphone)
            {
                return GlyphFigure.MacStore;
            }
            else
            {
                return GlyphFigure.WindowsStore;
            }
        }

        /// <summary>
        /// Colours are built from red, green and blue only; the three-argument FromArgb overload
        /// makes them fully opaque, with alpha 255.
        /// </summary>
        public Color GetColor(OperatingSystem platform)
        {
            if (platform == OperatingSystem.Android)
            {
                return Color.FromArgb(58, 73, 81);
            }
            else if (platform == OperatingSystem.Iphone)
            {
                return Color.FromArgb(0, 122, 255);
            }
            else
            {
                return Color.FromArgb(247, 99, 12);
            }
        }

        /// <summary>
        /// Platforms other than Android and iOS get string.Empty, not null.
        /// </summary>
        public string GetStoreName(OperatingSystem platform)
        {
            if (platform == OperatingSystem.Android)
            {
                return "Google Play";
            }
            else if (platform == OperatingSystem.Iphone)
            {
                return "App Store";
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
