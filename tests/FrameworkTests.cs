/*
 * Tests the command framework's step order and the app's integrity checks.
 * ThreePartsAnimationCommander runs a primary action, a clean step and a present step around a
 * commander's own hooks. Each step appends its name to a shared log only after its delay, so the
 * log order shows which parts ran together and which waited. Page-switch tests register a
 * recording presenter in the container and record shading states. The integrity test points
 * XDG_CONFIG_HOME at a temp folder holding sparse files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SolroRen.Chess.Engines;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.Services.Implementations;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.Animations;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders.OneTask;
using Xunit;

namespace Tests
{
    // The container, the current language and the app-data folder are process-wide, so these
    // tests run alone.
    [CollectionDefinition("Framework", DisableParallelization = true)]
    public class FrameworkCollection { }

    [Collection("Framework")]
    public class FrameworkTests
    {
        /// <summary>
        /// xUnit builds a new FrameworkTests per test, so the log starts empty each time.
        /// Overlapping steps append concurrently, hence the lock.
        /// </summary>
        private readonly List<string> _log = new List<string>();

        /// <summary>
        /// The name is logged after the delay, so the log records finish order, not start order.
        /// </summary>
        private async Task Step(string name, int milliseconds)
        {
            await Task.Delay(milliseconds);
            lock (_log) _log.Add(name);
        }

        /// <summary>
        /// Primary and clean take 200 ms each and present takes none, which leaves room for a
        /// commander's hooks or task to land between them.
        /// </summary>
        private Task RunThreeParts(ICommander commander)
        {
            return new ThreePartsAnimationCommander(commander, () => Step("primary", 200),
                d => Step("clean", 200), d => Step("present", 0)).ExecuteAsync();
        }

        [Fact]
        public async Task PrimaryWithFastInitThenCleanWithPostInitThenPresent()
        {
            await RunThreeParts(new SimpleCommander(d => Step("fastInit", 0), d => Step("postInit", 0)));
            Assert.Equal(new[] { "fastInit", "primary", "postInit", "clean", "present" }, _log);
        }

        [Theory]
        [InlineData(TaskTiming.FinishBeforeClean, "task,primary,clean,present")]
        [InlineData(TaskTiming.FinishBeforePresent, "primary,task,clean,present")]
        [InlineData(TaskTiming.IsPresentAction, "primary,clean,present,task")]
        public async Task OneTaskRunsAtItsTiming(TaskTiming timing, string order)
        {
            // The task takes 20 ms against primary's 200 ms, so "task" landing before "primary"
            // shows it started no later than primary. Landing after "present" shows it was run as
            // the present step.
            await RunThreeParts(new SimpleCommanderForOneTask(timing, () => Step("task", 20)));
            Assert.Equal(order, string.Join(",", _log));
        }

        [Fact]
        public async Task OnceTaskRunsOnceAndEveryRunWaitsForIt()
        {
            int runs = 0;
            // The same commander is run twice at once, and runs counts how often its task starts.
            var commander = new SimpleCommanderForOneTask(TaskTiming.OnceAsyncImmediatelyThenWait, async d =>
            {
                runs++;
                await Step("task", 1000);
            });
            await Task.WhenAll(RunThreeParts(commander), RunThreeParts(commander));
            Assert.Equal(1, runs);
            // Both primaries and both cleans finish before the 1000 ms task, and both presents log
            // only after it. The single task is shared by both runs.
            Assert.Equal("primary,primary,clean,clean,task,present,present", string.Join(",", _log));
        }

        private class RecordingBox : IShadingBox
        {
            public List<ShadingState> States { get; } = new List<ShadingState>();
            public Task Shade(ShadingState newState) { States.Add(newState); return Task.CompletedTask; }
            public Task LoadCompletedAsync() => Task.CompletedTask;
        }

        private class RecordingPresenter : IPagePresenter
        {
            public List<TargetPage> Pages { get; } = new List<TargetPage>();
            public RecordingBox Box { get; } = new RecordingBox();
            public IShadingBox InitPage(TargetPage page, ICommanderDictionary dictionary)
            {
                Pages.Add(page);
                // Unspecified yields no shading box, the case where the current page is uncovered
                // instead.
                return page == TargetPage.Unspecified ? null : Box;
            }
        }

        [Theory]
        [InlineData(false, TargetPage.Replay)]
        [InlineData(true, TargetPage.SearchPlayer)]
        public async Task PageSwitchCoversThePageAndShowsTheNewOrFallbackPage(bool fallback, TargetPage shown)
        {
            IOC.Init();
            var presenter = new RecordingPresenter();
            IOC.RegisterInstance<IPagePresenter>(presenter);
            var current = new RecordingBox();
            var animator = new ButtonAnimator(current);
            var commander = new SimpleCommanderForPageSwitch(TargetPage.Replay, d =>
            {
                // The "SwitchPageFallback" value set in the data replaces Replay as the page
                // presented.
                if (fallback) d.SetValue("SwitchPageFallback", TargetPage.SearchPlayer);
                return Task.CompletedTask;
            });

            await new ThreePartsAnimationCommander(commander, null, animator.PreparePresentActionAsync, animator.PresentAnimationAsync).ExecuteAsync();

            Assert.Equal(new[] { shown }, presenter.Pages);
            Assert.Equal(new[] { ShadingState.Visible }, current.States);
            // The current page's box is shaded Visible to cover it, and the new page's box is made
            // Invisible.
            Assert.Equal(new[] { ShadingState.Invisible }, presenter.Box.States);
        }

        [Fact]
        public async Task PageSwitchWithNoPageUncoversTheCurrentPage()
        {
            IOC.Init();
            IOC.RegisterInstance<IPagePresenter>(new RecordingPresenter());
            var current = new RecordingBox();
            var animator = new ButtonAnimator(current);

            await new ThreePartsAnimationCommander(new SimpleCommanderForPageSwitch(TargetPage.Unspecified), null,
                animator.PreparePresentActionAsync, animator.PresentAnimationAsync).ExecuteAsync();

            // With no page to switch to, the current box is covered then uncovered.
            Assert.Equal(new[] { ShadingState.Visible, ShadingState.Invisible }, current.States);
        }

        private class Engine : IInstalledEngine
        {
            public string Name => "engine";
        }

        private class Engines : IEngineProvider
        {
            public List<IInstalledEngine> AvailableEngines { get; } = new List<IInstalledEngine>();
            public string DesiredEngineName => null;
            public void Refresh() { }
            /// <summary>
            /// Only the engine list is read by the integrity check here, so creating an engine is
            /// unsupported.
            /// </summary>
            public IEngine GetEngine(EngineCreationReason creationReason) => throw new NotSupportedException();
            public void SetNewDesiredEngine(int index) { }
        }

        [Fact]
        public void IntegrityReportsMissingEngineAndDataFiles()
        {
            // The old value is kept so the finally block can restore it for other tests.
            string old = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            string folder = Directory.CreateTempSubdirectory().FullName;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            try
            {
                var engines = new Engines();
                var integrity = new DefaultAppIntegrity(engines);
                Assert.True(integrity.EngineIntegrityProblem);
                Assert.True(integrity.DataFilesIntegrityProblem);

                engines.AvailableEngines.Add(new Engine());
                // Adding an engine clears the engine problem at once, so the checks read the
                // provider's current state. The missing data files still leave a problem overall.
                Assert.False(integrity.EngineIntegrityProblem);
                Assert.True(integrity.HasIntegrityProblem);

                // Sparse files of the sizes the data-file list expects.
                var sizes = new Dictionary<string, long> { ["Maneuvers.cmn"] = 533605161, ["RndPos4.rpd"] = 88710010, ["Selectivity.dat"] = 48321500 };
                foreach (var file in sizes)
                {
                    using var stream = File.Create(Path.Combine(folder, file.Key));
                    // RndPos4.rpd is made one byte short of its expected size, which is enough to
                    // keep the data-file problem.
                    stream.SetLength(file.Key == "RndPos4.rpd" ? file.Value - 1 : file.Value);
                }
                Assert.True(integrity.DataFilesIntegrityProblem);

                // Growing the file to its exact expected size clears the last problem.
                using (var stream = File.OpenWrite(Path.Combine(folder, "RndPos4.rpd")))
                    stream.SetLength(sizes["RndPos4.rpd"]);
                Assert.False(integrity.DataFilesIntegrityProblem);
                Assert.False(integrity.HasIntegrityProblem);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", old);
                Directory.Delete(folder, true);
            }
        }
    }
}
