/*
 * Downloads bytes, strings or files over HTTP with WebClient; the DB members turn a path into an
 * address through RemoteHosts.DbAddress and then reuse the CDN members.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace SolroRen.Util
{
    class RestProvider : IDataProvider
    {
        public async Task<byte[]> DownloadBytesFromCDN(string link)
        {
            // A new WebClient per call, disposed after the awaited download; any exception, from a
            // bad link to an HTTP error, becomes null.
            using (WebClient client = new WebClient())
            {
                try
                {
                    return await client.DownloadDataTaskAsync(link);
                }
                catch { return null; }
            }
        }
        /// <summary>
        /// Returns false on any failure; a partially written file is deleted.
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
                catch
                {
                    if (File.Exists(localPath)) File.Delete(localPath);
                    return false;
                }
            }
        }

        /// <summary>
        /// The DB source is REMOTE_HOSTS_BASE/db/PATH; with the setting unset it gives nothing.
        /// Failures are reported the way the CDN members report them.
        /// </summary>
        public async Task<string> DownloadString(string path)
        {
            var bytes = await DownloadBytesFromDB(path);
            // Bytes are decoded as UTF-8; null passes through unchanged.
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        public Task<byte[]> DownloadBytesFromDB(string path)
        {
            var link = RemoteHosts.DbAddress(path);
            // A null address returns an already completed null task without making any request.
            return link == null ? Task.FromResult<byte[]>(null) : DownloadBytesFromCDN(link);
        }

        public async Task<bool> DownloadFileFromDB(string localFile, string link)
        {
            var address = RemoteHosts.DbAddress(link);
            // Short-circuit evaluation means no download starts when the address is null.
            return address != null && await DownloadFileFromCDN(localFile, address);
        }
    }
}
