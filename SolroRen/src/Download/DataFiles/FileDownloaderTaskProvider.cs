/*
 * Downloads one data file with WebClient and writes its byte count into the shared percentage
 * helper under this file's index.
 */
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace SolroRen.Download.DataFiles
{
    class FileDownloaderTaskProvider
    {
        readonly DataFileDescription _fileDescription;
        readonly DownloadPercentageHelper _percentageHelper;
        readonly int _fileIndex;

        public FileDownloaderTaskProvider(DataFileDescription fileDescription, DownloadPercentageHelper percentageHelper,
            int fileIndex)
        {
            _fileDescription = fileDescription;
            _percentageHelper = percentageHelper;
            _fileIndex = fileIndex;
        }


        public async Task DownloadFileAsync()
        {
            using (var client = new WebClient())
            {

                // Each progress event overwrites this file's slot with the running total received
                // so far.
                client.DownloadProgressChanged += (s, e) =>
                {
                    _percentageHelper.SetProgress(_fileIndex, (int) e.BytesReceived);
                };


                // Any failure is swallowed after the partial file is deleted, so the task still
                // completes and the next file starts. On the next listing the absent file keeps
                // its DownloadLink, and the final check counts that as not done.
                try
                {
                    await client.DownloadFileTaskAsync(_fileDescription.DownloadLink, _fileDescription.LocalFileName);
                }
                catch
                {
                    File.Delete(_fileDescription.LocalFileName);
                }
            }
        }
    }
}
