/*
 * Android launcher activity. It initializes the popup plugin and Xamarin.Forms, then starts App
 * with the "user" preferences, the toast alert service and the Android engine list. Back presses
 * reach an open popup first.
 */
using Android.App;
using Android.OS;
using AlienForms.Droid.Services;
using AlienForms.Droid.Services.UCI;
using AlienForms.Services;
using Rg.Plugins.Popup;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace AlienForms.Droid
{
    [Activity(MainLauncher = true)]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Popup.Init(this);
            Forms.Init(this, savedInstanceState);

            // The same preferences instance goes to App and to the engine list, so both read and
            // write one store.
            var preferences = new XamarinPreferences("user");
            LoadApplication(new App(preferences, new AndroidAlertMessage(this), new EngineListAndroid(this, preferences)));
        }

        public override void OnBackPressed()
        {
            // An open popup takes the back key first; otherwise the page gets it.
            Popup.SendBackPressed(base.OnBackPressed);
        }
    }
}
