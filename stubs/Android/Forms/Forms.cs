// Stand-in for Xamarin.Forms' Android platform: Forms.Init installs a headless platform (the UI
// thread of the main looper, timers, the animation ticker, named font sizes, rough native sizes, a
// 360 x 640 screen at density 3).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Both arguments are ignored here, whereas the Android Forms.Init of Xamarin.Forms keeps
        /// the activity as the context for its platform.
        /// </summary>
        public static void Init(Context activity, Bundle bundle)
        {
            Device.PlatformServices = new HeadlessPlatformServices(Looper.MainLooper);
            Ticker.SetDefault(new HeadlessTicker(Looper.MainLooper));
            Device.Info = new HeadlessDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, HeadlessSystemResources>();
            DependencyService.Register<IDeserializer, HeadlessDeserializer>();
            IsInitialized = true;
        }
    }

    class HeadlessDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// These are fixed values, whereas real Android device info reads them from the display
        /// metrics.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    class HeadlessSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>Keeps Application.Properties in a file of the app's storage.</summary>
    class HeadlessDeserializer : IDeserializer
    {
        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "PropertyStore.forms");

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            IDictionary<string, object> properties = null;
            if (File.Exists(FilePath))
                using (var stream = File.OpenRead(FilePath))
                    properties = (IDictionary<string, object>)new DataContractSerializer(typeof(Dictionary<string, object>)).ReadObject(stream);
            return Task.FromResult(properties);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            using (var stream = File.Create(FilePath))
                new DataContractSerializer(typeof(Dictionary<string, object>)).WriteObject(stream, new Dictionary<string, object>(properties));
            return Task.CompletedTask;
        }
    }

    class HeadlessTicker : Ticker
    {
        static readonly TimeSpan Frame = TimeSpan.FromMilliseconds(16);
        readonly Looper _looper;
        int _run;

        public HeadlessTicker(Looper looper)
        {
            _looper = looper;
        }

        protected override void EnableTimer()
        {
            int run = ++_run;
            void Tick()
            {
                if (run != _run)
                    return;
                SendSignals(-1);
                _looper.PostDelayed(Tick, Frame);
            }
            _looper.PostDelayed(Tick, Frame);
        }

        protected override void DisableTimer() => _run++;
    }

    class HeadlessPlatformServices : IPlatformServices
    {
        readonly Looper _looper;

        public HeadlessPlatformServices(Looper looper)
        {
            _looper = looper;
        }

        public bool IsInvokeRequired => !_looper.IsCurrentThread;
        /// <summary>
        /// This is always Light, whereas the Android platform follows the system's night mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => _looper.Post(action);

        public Ticker CreateTicker() => new HeadlessTicker(_looper);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            void Tick()
            {
                if (callback())
                    _looper.PostDelayed(Tick, interval);
            }
            _looper.PostDelayed(Tick, interval);
        }

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) =>
            string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

        // Android's named sizes, in device-independent units.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                default:
                    return typeof(InputView).IsAssignableFrom(targetElementType) ? 18 : 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
            new HttpClient().GetStreamAsync(uri, cancellationToken);

        /// <summary>
        /// This throws, whereas the Android platform returns an isolated storage file.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        /// <summary>
        /// This only writes a line to the console, whereas the Android platform opens the address
        /// in another app through a view intent.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine("device: open " + uri);

        public void QuitApplication() => Console.WriteLine("device: quit");

        // Rough native sizes: text is measured as 0.55 em per character and 1.2 em per line.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // The Android platform asks native views to measure themselves, but here sizes are
            // estimated: a Label "Hello" at font size 14 gets width 5 × 14 × 0.55 = 38.5, rounded
            // up to 39, and height 14 × 1.2 = 16.8, rounded up to 17.
            switch (view)
            {
                case Label label:
                    return new SizeRequest(MeasureText(label.Text ?? label.FormattedText?.ToString(), label.FontSize, widthConstraint, label.MaxLines));
                case Button button:
                    var text = MeasureText(button.Text, button.FontSize, widthConstraint - 32, 1);
                    return new SizeRequest(new Size(Math.Max(88, text.Width + 32), Math.Max(48, text.Height + 24)));
                case InputView input:
                    var entry = MeasureText(input.Placeholder, 18, widthConstraint - 16, 1);
                    return new SizeRequest(new Size(Fill(widthConstraint, entry.Width + 16), entry.Height + 24));
                case ActivityIndicator _:
                    return new SizeRequest(new Size(48, 48));
                default:
                    return new SizeRequest(new Size(Fill(widthConstraint, 0), Fill(heightConstraint, 0)));
            }
        }

        static double Fill(double constraint, double otherwise) => double.IsInfinity(constraint) ? otherwise : constraint;

        static Size MeasureText(string text, double fontSize, double maxWidth, int maxLines)
        {
            double width = 0;
            int lines = 0;
            foreach (var line in (text ?? "").Split('\n'))
            {
                double w = line.Length * fontSize * 0.55;
                if (w > maxWidth && maxWidth > 0)
                {
                    lines += (int)Math.Ceiling(w / maxWidth);
                    width = maxWidth;
                }
                else
                {
                    lines++;
                    width = Math.Max(width, w);
                }
            }
            if (maxLines > 0)
                lines = Math.Min(lines, maxLines);
            return new Size(Math.Ceiling(width), Math.Ceiling(lines * fontSize * 1.2));
        }
    }
}
