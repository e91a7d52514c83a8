/*
 * Collects the local position-list files and packs them into one length-prefixed binary blob. The
 * blob is encoded as Base64 and posted to the backup host, with the stored admin pass in the
 * query. If no pass is stored, nothing happens.
 */
using SolroRen.Files;
using SolroRen.Files.Download;
using SolroRen.Security.Cryptography;
using SolroRen.Services;
using SolroRen.Util;
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace SolroRen.CommandLine.Implementations.Default.Actions
{
    static class DefaultCmdActionBackup
    {
        public static async Task RunAsync()
        {
            string pass = await IOC.Resolve<ISecureStorage>().GetAsync("AuthAdmin");
            if (pass == null)
                return;
            var localFiles = IOC.Resolve<ILocalFileListProvider>().GetLocalFiles();
            for (int i = 0; i < localFiles.Count; i++)
            {
                if (localFiles[i].Type != LocalFileType.PositionList)
                {
                    // The i-- steps back so that the element shifted into slot i is checked next.
                    // Without it, the second of two adjacent non-list files would stay in the
                    // list.
                    localFiles.RemoveAt(i--);
                }
            }
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    // The layout is an Int32 file count, then for each file an Int32 byte length
                    // followed by the bytes. DefaultCmdActionRestore reads this same layout back.
                    writer.Write(localFiles.Count);
                    foreach (ILocalFileProvider file in localFiles)
                    {
                        byte[] data = file.GetBytes();
                        writer.Write(data.Length);
                        writer.Write(data);
                    }
                    string strBackup = Convert.ToBase64String(ms.ToArray());
                    // The pass is URL-escaped so that characters such as & or = stay inside the
                    // query value.
                    string url = RemoteHosts.Address($"https://backup-store.example/api/Function1?pass={Uri.EscapeDataString(pass)}");
                    using HttpClient stringClient = new HttpClient();
                    StringContent stringContent = new StringContent(strBackup);
                    await stringClient.PostAsync(url, stringContent);
                }
            }
        }
    }
}
