/*
 * Checks that the app starts on the simulated device and that a UCI engine can be driven directly.
 * The device test waits for the main page, reads the tile list from the screen dump and fires the
 * sleep and resume events. The engine tests run Stockfish on a position after 1.e4, in analysis
 * and in play, and check that an engine built with nothing to run ignores each call.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using AlienForms.Droid.Services.UCI;
using AndroidDevice;
using AlienForms.Pages.MainScreenPage;
using SolroRen.Chess.Engines;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Localization.Texts;
using SolroRen.Misc.Speed.Implementations;
using SolroRen.Services;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void TheAppStartsOnTheMainScreenWithItsTiles()
        {
            using var phone = new Phone(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            phone.Start();
            // The device builds the page in the background, so this polls for up to 30 seconds,
            // 300 checks 100 ms apart.
            for (int i = 0; i < 300 && !(phone.MainPage is MainPage); i++)
                Thread.Sleep(100);
            Assert.IsType<MainPage>(phone.MainPage);

            string screen = phone.Execute("screen");
            var tiles = screen.Split('\n').Where(l => l.Contains("tappable TileView")).ToList();
            // Nine tiles; eight of them are checked by their text.
            Assert.Equal(9, tiles.Count);
            foreach (var text in new[] { CommonTexts.EngineTile, CommonTexts.TileLanguage, CommonTexts.TileTheme, CommonTexts.TileCmd, CommonTexts.TileAboutAuthor, "Facebook", "YouTube", CommonTexts.ContactUs })
                Assert.Contains(tiles, t => t.Contains($"\"{text}\""));
            Assert.Contains(CommonTexts.GoToBoard, screen);
            // The screen dump names a PNG file of the screen, which must exist.
            Assert.True(File.Exists(screen.Split('\n').Single(l => l.StartsWith("screen: ")).Substring(8)));

            var liveCycle = IOC.Resolve<IAppLiveCycle>();
            var events = new List<string>();
            liveCycle.Sleep += () => events.Add("sleep");
            liveCycle.Resume += () => events.Add("resume");
            phone.Execute("sleep");
            phone.Execute("resume");
            Assert.Equal(new[] { "sleep", "resume" }, events);
            // Back on the main screen ends the activity.
            Assert.Equal("device: the activity finished\n", phone.Execute("back"));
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
            // Only the analysis lines that carry translated text are queued.
            var sync = new SimpleSyncArrayService<DefaultEngineAnalysisInfo>(50, items => { foreach (var i in items) if (i?.TranslatedLine != null) shown.Enqueue(i); });
            try
            {
                Assert.True(engine.Initialized);
                engine.SetTranslator(new DefaultUCITranslator("RNBQK", sync, 5, 8));
                engine.Stop();
                engine.SetMultiPV(5);
                engine.SetPosition(rules);
                engine.GoInfinite();
                // The engine runs with five principal variations until a first line arrives or 5
                // seconds pass.
                for (int i = 0; i < 50 && shown.IsEmpty; i++)
                    Thread.Sleep(100);
                engine.Stop();
                var line = Assert.Single(shown.Take(1));
                // The line must belong to the position that was set, with Black to move.
                Assert.True(ChessPosition.SamePositions(rules.GetCurrentPosition(), line.Position));
                Assert.NotEmpty(line.TranslatedLine);

                engine.SetPlayingTranslator();
                engine.SetPosition(rules);
                // In play mode GoTime returns a UCI code, which must be legal for Black.
                string move = engine.GoTime(300).Result;
                Assert.True(rules.GetMoveIndexFromUciCode(move) >= 0, move);
                var candidates = new List<string> { "a7a6", "h7h6" };
                // The engine must pick its answer from the offered candidates.
                Assert.Contains(engine.SendCandidates(candidates, 200).Result, candidates);
            }
            finally
            {
                sync.Free();
                // Free is called twice, and the second call must not throw.
                engine.Free();
                engine.Free();
            }
            // Once freed, the engine reports that it is not initialized and GoTime returns null.
            Assert.False(engine.Initialized);
            Assert.Null(engine.GoTime(100).Result);
        }

        [Fact]
        public void WithoutAnEngineEveryMemberDoesNothing()
        {
            // With no engine to resolve nothing is started; each later call must return without
            // effect, and GoTime must return null.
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
