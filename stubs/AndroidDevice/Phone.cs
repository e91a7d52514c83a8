// The device: plays Android's part for the app and no more. It points the phone's storage at the
// data folder, installs the engine package, runs the UI thread, creates the launcher activity,
// shows the screen and delivers the user's input. The program and the tests drive it by commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.OS;
using Rg.Plugins.Popup.Services;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace AndroidDevice
{
    public sealed class Phone : IDisposable
    {
        public const string DefaultEngine = "/usr/games/stockfish";
        const float Density = 3;

        readonly string _screensDir;
        readonly List<string> _errors = new List<string>();
        readonly string _home = Environment.GetEnvironmentVariable("HOME");
        Looper _looper;
        Activity _activity;
        List<(VisualElement View, Rectangle Bounds)> _listed;
        int _screens;

        public string DataDir { get; }

        /// <summary>Exceptions that escaped to the UI thread (a crash on a phone).</summary>
        public IReadOnlyList<string> Errors => _errors;

        public Phone(string dataDir, string screensDir = null, string enginePath = DefaultEngine)
        {
            DataDir = Path.GetFullPath(dataDir);
            _screensDir = Path.GetFullPath(screensDir ?? Path.Combine(DataDir, "screens"));
            // The phone's storage: the app's documents and app-data folders live in the home folder.
            Environment.SetEnvironmentVariable("HOME", DataDir);
            foreach (var name in new[] { "XDG_DATA_HOME", "XDG_CONFIG_HOME", "XDG_DOCUMENTS_DIR" })
                Environment.SetEnvironmentVariable(name, null);
            foreach (var folder in new[] { "Documents", ".local/share", ".config" })
                Directory.CreateDirectory(Path.Combine(DataDir, folder));
            EssentialsDevice.StorageFolder = DataDir;
            if (!string.IsNullOrEmpty(enginePath) && File.Exists(enginePath))
            {
                var lib = Path.Combine(DataDir, "packages", "com.alienchess.engines", "lib");
                Directory.CreateDirectory(lib);
                var link = Path.Combine(lib, "libstockfish.so");
                if (File.Exists(link) || new FileInfo(link).LinkTarget != null)
                    File.Delete(link);
                File.CreateSymbolicLink(link, Path.GetFullPath(enginePath));
            }
        }

        /// <summary>Starts the launcher activity (by default the one of the Android head).</summary>
        public void Start(Type activityType = null)
        {
            activityType ??= Assembly.Load("AlienFormsDroid").GetTypes()
                .First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            _looper = Looper.PrepareMainLooper();
            EssentialsDevice.Requested += OnRequested;
            PopupNavigation.Instance.Pushed += OnPushed;
            _looper.UnhandledException += e =>
            {
                lock (_errors) _errors.Add(e.ToString());
                Console.WriteLine("device: error on the UI thread: " + e);
            };
            OnUiThread(() =>
            {
                _activity = (Activity)Activator.CreateInstance(activityType);
                // The activity is always created with no saved state, unlike Android, which hands
                // back a Bundle when it recreates an activity.
                _activity.PerformCreate(null);
                _activity.PerformStart();
            });
        }

        static void OnRequested(string what) => Console.WriteLine("device: " + what);

        static void OnPushed(object sender, Rg.Plugins.Popup.Pages.PopupPage popup)
        {
            FormsAppCompatActivity.EnablePlatform(popup);
            LayOut(popup);
        }

        public Page MainPage => OnUiThread(() => Xamarin.Forms.Application.Current?.MainPage);

        /// <summary>Runs one command line and returns what it prints.</summary>
        public string Execute(string line)
        {
            var parts = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return "";
            try
            {
                switch (parts[0])
                {
                    case "screen": return Screen();
                    case "tap": return Tap(Listed(parts[1]));
                    case "touch": return Touch(Listed(parts[1]), double.Parse(parts[2]), double.Parse(parts[3]));
                    case "type": return Type(Listed(parts[1]), line.Trim().Split(' ', 3)[2]);
                    case "back": return Back();
                    case "sleep": OnUiThread(() => _activity.PerformStop()); return "";
                    case "resume": OnUiThread(() => { _activity.PerformRestart(); _activity.PerformStart(); }); return "";
                    case "wait": Thread.Sleep(int.Parse(parts[1])); OnUiThread(() => { }); return "";
                    default: return $"unknown command: {parts[0]}\n";
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                return $"bad command: {line.Trim()} ({e.Message})\n";
            }
            catch (Exception e)
            {
                return $"error: {e.InnerException ?? e}\n";
            }
        }

        (VisualElement View, Rectangle Bounds) Listed(string number)
        {
            _listed ??= OnUiThread(List);
            int n = int.Parse(number);
            if (n < 1 || n > _listed.Count)
                throw new ArgumentException($"no element {n}; `screen` lists 1..{_listed.Count}");
            return _listed[n - 1];
        }

        string Back()
        {
            OnUiThread(() => _activity.OnBackPressed());
            if (!_activity.IsFinishing)
                return "";
            // Android would then destroy the finished activity; here it is only stopped.
            OnUiThread(() => _activity.PerformStop());
            return "device: the activity finished\n";
        }

        string Tap((VisualElement View, Rectangle Bounds) item) => OnUiThread(() =>
        {
            if (Covered(item.View))
                return "covered by a popup\n";
            for (Element e = item.View; e != null; e = e.Parent)
                if (e is VisualElement v && !v.IsEnabled)
                    return "not enabled\n";
            // The button's events are raised directly, with no hit test on the listed bounds as
            // Android's touch dispatch would do, and only a popup on top counts as covering.
            if (item.View is IButtonController button)
            {
                button.SendPressed();
                button.SendReleased();
                button.SendClicked();
                return "";
            }
            for (Element e = item.View; e != null; e = e.Parent)
            {
                var taps = (e as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                if (taps?.Count > 0)
                {
                    taps.ForEach(t => t.SendTapped((View)e));
                    return "";
                }
            }
            return "nothing to tap there\n";
        });

        string Touch((VisualElement View, Rectangle Bounds) item, double x, double y) => OnUiThread(() =>
        {
            if (!(item.View is SKCanvasView canvas))
                return "not a canvas view\n";
            if (Covered(canvas))
                return "covered by a popup\n";
            if (canvas.SendTouch(SKTouchAction.Pressed, new Point(x, y)))
                canvas.SendTouch(SKTouchAction.Released, new Point(x, y));
            return "";
        });

        string Type((VisualElement View, Rectangle Bounds) item, string text) => OnUiThread(() =>
        {
            if (!(item.View is Entry || item.View is SearchBar))
                return "not an entry\n";
            // Unlike a keyboard on Android, which changes the text key by key and completes only
            // on its action key, the whole text below is set at once and completion is raised at
            // once.
            if (Covered(item.View))
                return "covered by a popup\n";
            ((InputView)item.View).Text = text;
            (item.View as Entry)?.SendCompleted();
            (item.View as ISearchBarController)?.OnSearchButtonPressed();
            return "";
        });

        string Screen() => OnUiThread(() =>
        {
            _listed = List();
            var sb = new StringBuilder();
            for (int i = 0; i < _listed.Count; i++)
            {
                var (view, b) = _listed[i];
                bool onScreen = b.IntersectsWith(new Rectangle(0, 0, Device.Info.ScaledScreenSize.Width, Device.Info.ScaledScreenSize.Height));
                sb.AppendLine($"{i + 1,3}. {Describe(view)} [{b.X:0},{b.Y:0} {b.Width:0}x{b.Height:0}]{(onScreen ? "" : " off screen")}");
            }
            Directory.CreateDirectory(_screensDir);
            var file = Path.Combine(_screensDir, $"screen-{++_screens:000}.png");
            using (var stream = File.Create(file))
                Render().Encode(SKEncodedImageFormat.Png, 100).SaveTo(stream);
            sb.AppendLine("screen: " + file);
            return sb.ToString();
        });

        IEnumerable<Page> Pages()
        {
            var main = Xamarin.Forms.Application.Current?.MainPage;
            if (main != null)
                yield return main;
            var popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (popup != null)
                yield return popup;
        }

        /// <summary>Whether a popup lies over the view (it takes the touches).</summary>
        static bool Covered(Element view)
        {
            var popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
            for (var e = view; e != null; e = e.Parent)
                if (e == popup)
                    return false;
            return popup != null;
        }

        static void LayOut(Page page)
        {
            var screen = Device.Info.ScaledScreenSize;
            if (page.Bounds != new Rectangle(0, 0, screen.Width, screen.Height))
                page.Layout(new Rectangle(0, 0, screen.Width, screen.Height));
        }

        static IEnumerable<Element> Children(Element e) => ((IElementController)e).LogicalChildren;

        /// <summary>Visible views with their place on the screen, depth first.</summary>
        IEnumerable<(VisualElement View, Rectangle Bounds, double Opacity)> Visible() => Pages().SelectMany(Visible);

        static IEnumerable<(VisualElement View, Rectangle Bounds, double Opacity)> Visible(Page page)
        {
            LayOut(page);
            return Visible(page, Point.Zero, 1);
        }

        static IEnumerable<(VisualElement, Rectangle, double)> Visible(Element e, Point origin, double opacity)
        {
            if (e is VisualElement v)
            {
                opacity *= v.Opacity;
                if (!v.IsVisible || opacity <= 0)
                    yield break;
                var bounds = new Rectangle(origin.X + v.X + v.TranslationX, origin.Y + v.Y + v.TranslationY, v.Width, v.Height);
                yield return (v, bounds, opacity);
                origin = bounds.Location;
                if (v is ScrollView scroll)
                    origin = origin.Offset(-scroll.ScrollX, -scroll.ScrollY);
            }
            foreach (var child in Children(e))
                foreach (var item in Visible(child, origin, opacity))
                    yield return item;
        }

        /// <summary>Labels, buttons, entries, tappable and canvas views in reading order.</summary>
        /// <summary>The page's, then the top popup's, each in reading order.</summary>
        List<(VisualElement View, Rectangle Bounds)> List() =>
            Pages().SelectMany(page => Visible(page).Where(i => Listable(i.View)).Select(i => (i.View, i.Bounds))
                .Select((item, index) => (item, index))
                .OrderBy(i => Math.Round(i.item.Bounds.Y)).ThenBy(i => i.item.Bounds.X).ThenBy(i => i.index)
                .Select(i => i.item)).ToList();

        static bool Listable(VisualElement v) =>
            v is Label label ? !string.IsNullOrEmpty(TextOf(label)) :
            v is Button || v is Entry || v is SearchBar || v is SKCanvasView || (v as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().Any() == true;

        static string TextOf(Label label) => label.Text ?? label.FormattedText?.ToString();

        static string Describe(VisualElement v)
        {
            switch (v)
            {
                case Label label: return "label " + Quote(TextOf(label));
                case Button button: return "button " + Quote(button.Text);
                case Entry entry: return "entry " + (string.IsNullOrEmpty(entry.Text) ? "[" + entry.Placeholder + "]" : Quote(entry.Text));
                case SearchBar bar: return "search " + (string.IsNullOrEmpty(bar.Text) ? "[" + bar.Placeholder + "]" : Quote(bar.Text));
                case SKCanvasView canvas: return $"canvas {(canvas.Parent is ContentView ? canvas.Parent : canvas).GetType().Name}";
                default:
                    var owner = v is Layout && v.Parent is ContentView ? v.Parent : v;
                    var texts = Visible(v, Point.Zero, 1).Select(i => i.Item1).OfType<Label>().Select(TextOf).Where(t => !string.IsNullOrEmpty(t));
                    return $"tappable {owner.GetType().Name} {string.Join(" ", texts.Select(Quote))}".TrimEnd();
            }
        }

        static string Quote(string text) =>
            "\"" + string.Concat((text ?? "").Select(c => c >= ' ' && c < '\ue000' ? c.ToString() : $"\\u{(int)c:x4}")) + "\"";

        /// <summary>
        /// A rough picture, unlike Android's renderers: only background and box colours, a grey for
        /// default buttons, text and the canvas views' last frames are drawn, and borders, images
        /// and shadows are not.
        /// </summary>
        SKImage Render()
        {
            var size = Device.Info.PixelScreenSize;
            using var surface = SKSurface.Create(new SKImageInfo((int)size.Width, (int)size.Height));
            var canvas = surface.Canvas;
            canvas.Clear(SKColors.White);
            canvas.Scale(Density);
            foreach (var (view, b, opacity) in Visible())
            {
                var rect = new SKRect((float)b.Left, (float)b.Top, (float)b.Right, (float)b.Bottom);
                Fill(canvas, rect, view.BackgroundColor, opacity);
                if (view is BoxView box)
                    Fill(canvas, rect, box.Color, opacity);
                if (view is Button && view.BackgroundColor.IsDefault)
                    Fill(canvas, rect, Color.LightGray, opacity);
                switch (view)
                {
                    case Label label:
                        Text(canvas, rect, TextOf(label), label.FontSize, label.TextColor, opacity, label.HorizontalTextAlignment);
                        break;
                    case Button button:
                        Text(canvas, rect, button.Text, button.FontSize, button.TextColor, opacity, TextAlignment.Center);
                        break;
                    case SKCanvasView canvasView:
                        using (var frame = canvasView.GetLastFrame())
                            if (frame != null)
                                using (var paint = new SKPaint { Color = SKColors.White.WithAlpha((byte)(opacity * 255)) })
                                    canvas.DrawImage(frame, rect, paint);
                        break;
                    case Entry entry:
                        Text(canvas, rect, string.IsNullOrEmpty(entry.Text) ? entry.Placeholder : entry.Text, entry.FontSize, entry.TextColor, opacity, entry.HorizontalTextAlignment);
                        break;
                    case SearchBar bar:
                        Text(canvas, rect, string.IsNullOrEmpty(bar.Text) ? bar.Placeholder : bar.Text, bar.FontSize, bar.TextColor, opacity, bar.HorizontalTextAlignment);
                        break;
                }
            }
            return surface.Snapshot();
        }

        static SKColor ToSk(Color c, double opacity) =>
            new SKColor((byte)(c.R * 255), (byte)(c.G * 255), (byte)(c.B * 255), (byte)(c.A * opacity * 255));

        static void Fill(SKCanvas canvas, SKRect rect, Color color, double opacity)
        {
            if (color.IsDefault || color.A <= 0)
                return;
            using var paint = new SKPaint { Color = ToSk(color, opacity) };
            canvas.DrawRect(rect, paint);
        }

        static void Text(SKCanvas canvas, SKRect rect, string text, double fontSize, Color color, double opacity, TextAlignment alignment)
        {
            if (string.IsNullOrEmpty(text))
                return;
            using var paint = new SKPaint { Color = ToSk(color.IsDefault ? Color.Black : color, opacity), TextSize = (float)fontSize, IsAntialias = true };
            canvas.Save();
            canvas.ClipRect(rect);
            float y = rect.Top;
            // Text breaks only at newline characters and is clipped to the view, where Android
            // would also wrap long lines.
            foreach (var line in text.Split('\n'))
            {
                y += (float)(fontSize * 1.2);
                float width = paint.MeasureText(line);
                float x = alignment == TextAlignment.Center ? rect.MidX - width / 2 : alignment == TextAlignment.End ? rect.Right - width : rect.Left;
                canvas.DrawText(line, x, y - (float)(fontSize * 0.3), paint);
            }
            canvas.Restore();
        }

        T OnUiThread<T>(Func<T> func)
        {
            if (_looper.IsCurrentThread)
                return func();
            T result = default;
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                _looper.Post(() =>
                {
                    try { result = func(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                if (!done.Wait(TimeSpan.FromSeconds(30)))
                    throw new TimeoutException("the UI thread does not answer");
            }
            if (error != null)
                throw new Exception("on the UI thread: " + error.Message, error);
            return result;
        }

        void OnUiThread(Action action) => OnUiThread<object>(() => { action(); return null; });

        public void Dispose()
        {
            if (_looper != null)
            {
                try { OnUiThread(() => _activity?.PerformStop()); } catch (Exception) { }
                EssentialsDevice.Requested -= OnRequested;
                PopupNavigation.Instance.Pushed -= OnPushed;
                _looper.Quit();
            }
            Environment.SetEnvironmentVariable("HOME", _home);
        }
    }
}
