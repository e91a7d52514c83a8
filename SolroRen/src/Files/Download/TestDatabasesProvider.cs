/*
 * Fetches two test databases into the local files folder and deletes them again on request. Each
 * public method pairs one fixed link and file name with DownloadFile or RemoveFile, so downloading
 * and removing the same database act on the same path. Download errors are swallowed and any
 * partly written file is deleted, while errors during removal are not caught.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading.Tasks;
using SolroRen.Services;
using SolroRen.Util;

namespace SolroRen.Files.Download
{
    class TestDatabasesProvider
    {
        const string SSCR = "https://storage.example/download/sscr.ali";
        const string TWIC = "https://storage.example/download/twic.ali";

        /// <summary>
        /// An existing file is kept and not downloaded again.
        /// </summary>
        static async Task DownloadFile(string link, string fileName)
        {
            var localFilesFolder = IOC.Resolve<ILocalFileListProvider>().GetDirectory();
            var filePath = Path.Combine(localFilesFolder, fileName);

            using (var client = new WebClient())
            {
                try
                {
                    if (!File.Exists(filePath))
                    {
                        // The file is written straight to its final path, so a failed transfer can
                        // leave a partial file there, which is why the catch deletes it.
                        await client.DownloadFileTaskAsync(RemoteHosts.Address(link), filePath);
                    }
                }
                catch
                {
                    try
                    {
                        // A failed delete is ignored, so a download error never reaches the
                        // caller.
                        File.Delete(filePath); // wyczyść, jak jest śmieć
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Runs synchronously and returns a completed task so it matches the download calls.
        /// </summary>
        static Task RemoveFile(string fileName)
        {
            var localFilesFolder = IOC.Resolve<ILocalFileListProvider>().GetDirectory();
            var filePath = Path.Combine(localFilesFolder, fileName);

            // A missing file is not an error. Because the method is not async, a delete that
            // throws raises the exception from the call itself rather than through the returned
            // task.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            
            return Task.CompletedTask;
        }

        public static Task DownloadTwic()
        {
            return DownloadFile(TWIC, "twic.ali");
        }

        public static Task DownloadSscr()
        {
            return DownloadFile(SSCR, "sscr.ali");
        }

        public static Task RemoveSscr()
        {
            return RemoveFile("sscr.ali");
        }

        public static Task RemoveTwic()
        {
            return RemoveFile("twic.ali");
        }
    }
}
