/*
 * Describes one data file: its expected size and a local path under the roaming application data
 * folder. DownloadLink stays null when a file of exactly the expected size already exists there,
 * which is how the list providers tell that no download is needed.
 */
using System;
using System.IO;

namespace SolroRen.Download.DataFiles
{
    class DataFileDescription
    {
        public string DownloadLink { get; }
        public string LocalFileName { get; }

        public int FileSize { get; }

        internal static string GetFilePath(string fileName)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), fileName);
        }

        public DataFileDescription(string url, string fileName, int fileSize)
        {
            FileSize = fileSize;
            LocalFileName = GetFilePath(fileName);

            var isAlreadyDownloaded = false;
            if (File.Exists(LocalFileName))
            {
                if ((int)new FileInfo(LocalFileName).Length == fileSize)
                {
                    isAlreadyDownloaded = true;
                }
            }

            if (!isAlreadyDownloaded)
            {
                DownloadLink = url;
            }
        }
    }
}
