// Stand-in for Xamarin.Forms' Android activity: keeps the loaded Application, shows its main page
// (appearing and disappearing as pages change), passes the lifecycle on and the back key to the page.
using System.ComponentModel;
using Android.App;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        Application _application;
        Page _shown;
        bool _started;

        protected void LoadApplication(Application application)
        {
            _application = application;
            Application.SetCurrentApplication(application);
            application.PropertyChanged += OnApplicationPropertyChanged;
            application.DescendantAdded += (sender, e) => EnablePlatform(e.Element);
            ShowMainPage();
        }

        void OnApplicationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage))
                ShowMainPage();
        }

        void ShowMainPage()
        {
            var page = _application.MainPage;
            if (page == _shown)
                return;
            _shown?.SendDisappearing();
            _shown = page;
            if (page == null)
                return;
            EnablePlatform(page);
            var screen = Device.Info.ScaledScreenSize;
            page.Layout(new Rectangle(0, 0, screen.Width, screen.Height));
            page.SendAppearing();
        }

        /// <summary>Marks views as shown by the platform, which lets Forms measure and lay them out.</summary>
        internal static void EnablePlatform(Element element)
        {
            if (element is VisualElement view)
                view.IsPlatformEnabled = true;
            foreach (var child in ((IElementController)element).LogicalChildren)
                EnablePlatform(child);
        }

        protected override void OnStart()
        {
            if (!_started)
                _application?.SendStart();
            _started = true;
        }

        protected override void OnStop() => _application?.SendSleep();

        protected override void OnRestart() => _application?.SendResume();

        public override void OnBackPressed()
        {
            if (_application?.MainPage?.SendBackButtonPressed() != true)
                base.OnBackPressed();
        }
    }
}
