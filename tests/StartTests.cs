using System.IO;
using AndroidDevice;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        public class TinyActivity : FormsAppCompatActivity
        {
            protected override void OnCreate(Bundle savedInstanceState)
            {
                Forms.Init(this, savedInstanceState);
                var label = new Label { Text = "zero" };
                var button = new Button { Text = "count" };
                button.Clicked += (s, e) => Device.StartTimer(System.TimeSpan.FromMilliseconds(50), () => { label.Text = "one"; return false; });
                var app = new Application { MainPage = new ContentPage { Content = new StackLayout { Children = { label, button } } } };
                LoadApplication(app);
            }
        }

        [Fact]
        public void TinyAppStarts()
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            using var phone = new Phone(dir);
            phone.Start(typeof(TinyActivity));
            var screen = phone.Execute("screen");
            Assert.Contains("label \"zero\"", screen);
            Assert.Equal("", phone.Execute("tap 2"));
            phone.Execute("wait 200");
            screen = phone.Execute("screen");
            System.Console.WriteLine(screen);
            Assert.Contains("label \"one\"", screen);
            Assert.Empty(phone.Errors);
        }
    }
}
