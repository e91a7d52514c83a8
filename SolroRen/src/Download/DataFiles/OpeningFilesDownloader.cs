/*
 * Runs the data-file download one file after another and reports progress to a callback. The
 * constructor takes a fresh list. When nothing needs downloading, it marks the work done and
 * builds no helper or timer, and DownloadDataFilesAsync then returns at once without calling the
 * callback. Otherwise the timer reports percentages while the files download, and one final value
 * follows when the loop ends.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SolroRen.Download.DataFiles.FileHosting;

namespace SolroRen.Download.DataFiles
{
    internal class OpeningFilesDownloader
    {
        readonly Action<int> _progressAction;
        readonly List<DataFileDescription> _filesToDownload;
        readonly DownloadPercentageHelper _dph;
        readonly DownloadsTimer _downloadsTimer;
        bool _downloadCompleted;

        public OpeningFilesDownloader(Action<int> progressAction)
        {
            _filesToDownload = FileListProviderFactory.Instantiate().GetFilesToDownload();
            if (_filesToDownload.Count == 0)
            {
                _downloadCompleted = true;
                return;
            }

            _progressAction = progressAction;
            _dph = new DownloadPercentageHelper(_filesToDownload);
            _downloadsTimer = new DownloadsTimer(_dph, _progressAction);
        }

        public async Task DownloadDataFilesAsync()
        {
            if (_downloadCompleted)
            {
                return;
            }

            _downloadsTimer.Start();

            // Files are awaited in turn, and the loop index is the slot each download writes in
            // the percentage helper.
            for (int i = 0; i < _filesToDownload.Count; i++)
            {
                var fdtc = new FileDownloaderTaskProvider(_filesToDownload[i], _dph, i);
                await fdtc.DownloadFileAsync();
            }

            _downloadCompleted = true;
            _downloadsTimer.Stop();
            // Reported after the timer stops: 100 when every file is present, -1 (not done) when
            // a file failed.
            _progressAction(FileListProviderFactory.Instantiate().GetFilesToDownload().Count == 0 ? 100 : -1);
        }
    }
}
