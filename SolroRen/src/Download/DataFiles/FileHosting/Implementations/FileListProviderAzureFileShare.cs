/*
 * Lists the three data files with their expected sizes and keeps only those that still need
 * downloading. Each DataFileDescription checks its local copy when constructed, so the list
 * reflects what is on disk at the moment of the call.
 */
using System.Collections.Generic;
using SolroRen.Util;

namespace SolroRen.Download.DataFiles.FileHosting.Implementations
{
    class FileListProviderAzureFileShare : IFileListProvider
    {
        const string SELECTIVITY_URL = "https://storage.example/download/Selectivity.dat";
        const string MANEUVERS_URL = "https://storage.example/download/Maneuvers.cmn";
        const string RNDPOS_URL = "https://storage.example/download/RndPos4.rpd";

        public List<DataFileDescription> GetFilesToDownload()
        {
            var result = new List<DataFileDescription>
            {
                new DataFileDescription(RemoteHosts.Address(MANEUVERS_URL), "Maneuvers.cmn", 533605161),
                new DataFileDescription(RemoteHosts.Address(RNDPOS_URL), "RndPos4.rpd", 88710010),
                new DataFileDescription(RemoteHosts.Address(SELECTIVITY_URL), "Selectivity.dat", 48321500)
            };

            // Removing at i and stepping i back makes the loop check the item that slid into slot
            // i; with the first two files present, both are dropped.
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
