/*
 * Downloads the Base64 backup stored under the admin pass, decodes it and writes each packed file
 * to its recommended local path. The blob has the layout DefaultCmdActionBackup writes: an Int32
 * count, then each file's Int32 length and bytes. If no pass is stored, nothing happens.
 */
using SolroRen.Files.Download;
using SolroRen.Files.Implementations;
using SolroRen.Security.Cryptography;
using SolroRen.Services;
using SolroRen.Util;
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace SolroRen.CommandLine.Implementations.Default.Actions
{
    static class DefaultCmdActionRestore
    {
        public static async Task RunAsync()
        {
            string pass = await IOC.Resolve<ISecureStorage>().GetAsync("AuthAdmin");
            if (pass == null)
                return;
            string url = RemoteHosts.Address($"https://backup-store.example/api/Function1?pass={Uri.EscapeDataString(pass)}");
            using HttpClient client = new HttpClient();
            // A pass the host doesn't hold is answered with an error status: nothing is restored.
            var response = await client.GetAsync(url);
            if (!response.IsSuccessStatusCode)
                return;
            string data = await response.Content.ReadAsStringAsync();
            // FromBase64String throws on text that is not valid Base64.
            byte[] backup = Convert.FromBase64String(data);
            ILocalFileListProvider localFiles = IOC.Resolve<ILocalFileListProvider>();
            using (MemoryStream ms = new MemoryStream(backup))
            {
                FastReader reader = new FastReader();
                reader.InitReader(ms, int.MaxValue);
                int count = reader.ReadInt32();
                // Every file needs at least a 4-byte length, so a count above backup.Length / 4
                // cannot fit. For example, a 40-byte blob allows at most 10 files. An out-of-range
                // count stops the restore before anything is written.
                if (count < 0 || count > backup.Length / sizeof(int))
                    return;
                for (int i = 0; i < count; i++)
                {
                    int size = reader.ReadInt32();
                    // A size larger than the whole blob is rejected before the array is allocated.
                    // Files written in earlier passes of the loop stay on disk.
                    if (size < 0 || size > backup.Length)
                        return;
                    byte[] nn = new byte[size];
                    reader.ReadBytes(nn, size);
                    // The provider is built from the file bytes alone, so the target path comes
                    // from the backed-up data rather than from the command.
                    UncheckedLocalFileProvider positionList = new UncheckedLocalFileProvider(nn);
                    // File.WriteAllBytes overwrites any existing file at that path.
                    File.WriteAllBytes(localFiles.GetRecommendedFilePath(positionList), nn);
                }
            }
        }
    }
}
