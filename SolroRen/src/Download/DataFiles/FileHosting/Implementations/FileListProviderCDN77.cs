/*
 * Builds the same listing as the file-share provider, but each URL is one CDN root plus a folder
 * and a file name. Maneuvers.cmn comes from the obb folder, while the other two come from
 * download.
 */
using System.Collections.Generic;
using SolroRen.Util;

namespace SolroRen.Download.DataFiles.FileHosting.Implementations
{
    class FileListProviderCDN77 : IFileListProvider
    {
        const string CDN_ROOT_URL = "https://cdn.example/";

        public List<DataFileDescription> GetFilesToDownload()
        {
            var result = new List<DataFileDescription>
            {
                new DataFileDescription(RemoteHosts.Address(CDN_ROOT_URL + "obb/Maneuvers.cmn"), "Maneuvers.cmn", 533605161),
                new DataFileDescription(RemoteHosts.Address(CDN_ROOT_URL + "download/RndPos4.rpd"), "RndPos4.rpd", 88710010),
                new DataFileDescription(RemoteHosts.Address(CDN_ROOT_URL + "download/Selectivity.dat"), "Selectivity.dat", 48321500)
            };

            // Files whose DownloadLink is null already exist at full size and are dropped; the i--
            // rechecks the same slot after each removal.
            for (int i = 0; i < result.Count; i++)
            {
                if (result[i].DownloadLink == null)
                {
                    result.RemoveAt(i--);
                }
            }

            return result;
        }
    }
}
