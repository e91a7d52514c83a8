/*
 * Provides the wide button whose commander downloads the data files and passes each reported
 * percentage to the progress presenter. The _download field is the shared state: DownloadAsync
 * starts a new downloader only once the previous task has completed, and otherwise returns the
 * running one.
 */
using System.Drawing;
using System.Threading.Tasks;
using SolroRen.Download.DataFiles;
using SolroRen.Graphics.Glyphs;
using SolroRen.Localization.Texts;
using SolroRen.Presenters;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders.OneTask;
using SolroRen.UserInterface.Common;

namespace SolroRen.ViewModels.Pages.DataFiles
{
    /// <summary>
    /// Main button of the data-files page: downloads the missing files, reporting the percentage
    /// to the progress presenter.
    /// </summary>
    public class DataFilesDownloadButton : IWideButton
    {
        private readonly IObjectPresenter _progress;
        /// <summary>
        /// Starts out completed so the first tap begins a download. A faulted or cancelled task
        /// also counts as completed, so the next tap starts a new run.
        /// </summary>
        private Task _download = Task.CompletedTask;

        public ButtonImportance ButtonImportance { get => ButtonImportance.Standard; }

        public ICommander Commander { get; }

        public string Text { get => CommonTexts.DownloadDataFiles; }

        public string Tooltip { get => ""; }

        public GlyphFigure Glyph { get => GlyphFigure.Cat; }

        public Color Color { get; }

        public DataFilesDownloadButton(IObjectPresenter progress)
        {
            _progress = progress;
            Commander = new SimpleCommanderForOneTask(TaskTiming.IsPresentAction, DownloadAsync);
        }

        private Task DownloadAsync(ICommanderDictionary commanderDictionary)
        {
            // A second tap while the files download waits for the same run.
            if (_download.IsCompleted)
            {
                // The callback returns the presenter's task for each percentage, so the downloader
                // can await each progress update.
                _download = new OpeningFilesDownloader(percentage => _progress.PresentAsync(percentage)).DownloadDataFilesAsync();
            }

            return _download;
        }
    }
}
