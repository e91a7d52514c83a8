using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using AlienForms.Droid.Services.UCI;
using AndroidDevice;
using Android.OS;
using SolroRen.Chess.Engines;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Misc.Speed.Implementations;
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
            Assert.Contains("label \"one\"", screen);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void StockfishAnalysesAndPlaysALegalMove()
        {
            var rules = new Rules();
            rules.NewGame(0);
            rules.MakeMove(rules.GetMoveIndexFromUciCode("e2e4"), 0);
            rules.EnumerateMoves(0);
            var engine = new AndroidUCIEngine(ProcessPriorityClass.Normal, new EngineResolve(Phone.DefaultEngine, "Stockfish"));
            var shown = new ConcurrentQueue<DefaultEngineAnalysisInfo>();
            var sync = new SimpleSyncArrayService<DefaultEngineAnalysisInfo>(50, items => { foreach (var i in items) if (i?.TranslatedLine != null) shown.Enqueue(i); });
            try
            {
                Assert.True(engine.Initialized);
                engine.SetTranslator(new DefaultUCITranslator("RNBQK", sync, 5, 8));
                engine.Stop();
                engine.SetMultiPV(5);
                engine.SetPosition(rules);
                engine.GoInfinite();
                for (int i = 0; i < 50 && shown.IsEmpty; i++)
                    Thread.Sleep(100);
                engine.Stop();
                var line = Assert.Single(shown.Take(1));
                Assert.True(ChessPosition.SamePositions(rules.GetCurrentPosition(), line.Position));
                Assert.NotEmpty(line.TranslatedLine);

                engine.SetPlayingTranslator();
                engine.SetPosition(rules);
                string move = engine.GoTime(300).Result;
                Assert.True(rules.GetMoveIndexFromUciCode(move) >= 0, move);
                var candidates = new List<string> { "a7a6", "h7h6" };
                Assert.Contains(engine.SendCandidates(candidates, 200).Result, candidates);
            }
            finally
            {
                sync.Free();
                engine.Free();
                engine.Free();
            }
            Assert.False(engine.Initialized);
            Assert.Null(engine.GoTime(100).Result);
        }

        [Fact]
        public void WithoutAnEngineEveryMemberDoesNothing()
        {
            var engine = new AndroidUCIEngine(ProcessPriorityClass.Normal, null);
            Assert.False(engine.Initialized);
            engine.Stop();
            engine.SetPosition(null);
            engine.GoInfinite();
            Assert.Null(engine.GoTime(100).Result);
            engine.Free();
        }
    }
}
