/*
 * Loads a player database from a local file in the background and lets callers search it or free
 * it once that load ends. BeginLoadingDatabase swaps in a new TaskCompletionSource and completes
 * it from a pool task. FreeDatabaseAsync and SearchPlayerGamesAsync await whichever source Loading
 * holds when they start. Search results are not returned but stored in the shared temp dictionary
 * for other code to pick up.
 */
using SolroRen.Chess.Database;
using System;
using System.Threading.Tasks;
using SolroRen.Files;
using SolroRen.Util;
using SolroRen.Services;
using SolroRen.Misc;

namespace SolroRen.UserInterface.Popups.PlayerSearch
{
    public class PlayerSearchPopupObject
    {
        /// <summary>
        /// The instance made in the constructor is never completed, so BeginLoadingDatabase must
        /// run before the awaiting methods, or they wait indefinitely.
        /// </summary>
        public TaskCompletionSource<bool> Loading { get; private set; }
        private readonly ILocalFileProvider _localFileProvider;
        private readonly IGameDatabases _gameDatabases;
        private readonly ITempDictionary _tempDictionary;

        public PlayerSearchPopupObject(ILocalFileProvider localFileProvider)
        {
            Loading = new TaskCompletionSource<bool>();
            _localFileProvider = localFileProvider;
            _gameDatabases = IOC.Resolve<IGameDatabases>();
            _tempDictionary = IOC.Resolve<ITempDictionary>();
        }

        public string GetDbName()
        {
            return _localFileProvider.DisplayName;
        }

        public void BeginLoadingDatabase()
        {
            // Each opening of the popup loads again, so each load has its own source.
            var loading = Loading = new TaskCompletionSource<bool>();
            // Fire-and-forget: if opening fails, the awaiting methods get its exception.
            Task.Run(async () =>
            {
                try
                {
                    await _localFileProvider.OpenFileAsync(_gameDatabases.InitPlayerBaseAsync);
                    loading.SetResult(true);
                }
                catch (Exception e)
                {
                    loading.SetException(e);
                }
            });
        }
        public async Task FreeDatabaseAsync()
        {
            // If loading failed, this await rethrows and the player base is not disposed.
            await Loading.Task;
            _gameDatabases.DisposePlayerBase();
        }

        public async Task SearchPlayerGamesAsync(string name)
        {
            await Loading.Task;
            var results = await _gameDatabases.SearchPlayerGamesAsync(name);
            _tempDictionary.SetTempData("PlayerSearchResults", results);
        }
    }
}
