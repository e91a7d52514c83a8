/*
 * Turns per-file byte counts into one overall percentage. The constructor copies the file list and
 * sums the expected sizes. SetProgress stores the latest count for a file by its index in that
 * list, and GetProgress adds all the counts and scales them against the total.
 */
using System;
using System.Collections.Generic;

namespace SolroRen.Download.DataFiles
{
    class DownloadPercentageHelper
    {
        readonly int _totalSize;
        readonly List<DataFileDescription> _filesToDownload;
        readonly int[] _bytesReceived;

        public DownloadPercentageHelper(List<DataFileDescription> filesToDownload)
        {
            _filesToDownload = new List<DataFileDescription>(filesToDownload);
            _bytesReceived = new int[_filesToDownload.Count];

            for (int i=0; i < _filesToDownload.Count; i++)
            {
                _totalSize += _filesToDownload[i].FileSize;
            }
        }

        public void SetProgress(int fileID, int bytesReceived)
        {
            _bytesReceived[fileID] = bytesReceived;
        }

        public int GetProgress()
        {
            var bytesReceivedAll = 0f;

            for (int i = 0; i < _filesToDownload.Count; i++)
            {
                bytesReceivedAll += _bytesReceived[i];
            }

            if (bytesReceivedAll >= _totalSize)
            {
                return 100;
            }

            if (bytesReceivedAll < 0 || _totalSize == 0)
            {
                return 0;
            }

            // For example, sizes 100 and 300 with 60 bytes received give 60/400*100 = 15. Results
            // above 99 are held at 99, so 399 of 400 (99.75, rounded to 100) reports 99, and only
            // a full total reports 100.
            var result = (int)Math.Round(bytesReceivedAll / _totalSize * 100, 0);

            if (result > 99)
            {
                return 99;
            }

            return result;
        }
    }
}
