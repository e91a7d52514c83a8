/*
 * Downloads the player database into the user's application data folder if it is not already
 * there, using `WebClient` asynchronously and producing success as a bool.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using SolroRen.Util;
using IO = System.IO;

namespace SolroRen.Chess.Database.Implementations {
	public class SimpleDatabasesDownloader : IDatabaseDownloader {
		public static readonly string PLAYERBASE_PATH;

		public static readonly string MASTERBASE_PATH;
		static SimpleDatabasesDownloader() {
			PLAYERBASE_PATH = IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Playerbase.btp");
		}

		/// <summary>
		/// The underlying `Task&lt;bool&gt;` is returned as a plain `Task`, so callers can await
		/// completion but not read the result.
		/// </summary>
		public Task DownloadPlayerbase() {
			return DownloadFile(PLAYERBASE_PATH, RemoteHosts.Address("https://cdn.example/games/default.btp"));
		}

		/// <summary>
		/// An existing file counts as success and is not downloaded again. On any download failure
		/// the partial file is deleted and false is returned.
		/// </summary>
		private async Task<bool> DownloadFile(string fileName, string url) {
			if (IO.File.Exists(fileName))
				return true;
			using (WebClient client = new WebClient()) {
				try {
					await client.DownloadFileTaskAsync(url, fileName);
					return true;
				}
				catch {
					IO.File.Delete(fileName);
					return false;
				}
			}
		}
	}
}
