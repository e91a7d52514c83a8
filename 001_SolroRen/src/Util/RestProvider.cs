using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace SolroRen.Util
{
    class RestProvider : IDataProvider
    {
        /// <summary>
        /// Any failure, network or otherwise, is reported as null instead of an exception.
        /// </summary>
        public async Task<byte[]> DownloadBytesFromCDN(string link)
        {
            using (WebClient client = new WebClient())
            {
                try
                {
                    var data = await client.DownloadDataTaskAsync(link);
                    return data;
                }
                catch { return null; }
            }
        }
        /// <summary>
        /// Returns false on any failure; a partially written file may remain at localPath.
        /// </summary>
        public async Task<bool> DownloadFileFromCDN(string localPath, string link)
        {
            using (WebClient client = new WebClient())
            {
                try
                {
                    
                    await client.DownloadFileTaskAsync(link, localPath);
                    return true;
                }
                catch { return false; }
            }
        }
    }
}
