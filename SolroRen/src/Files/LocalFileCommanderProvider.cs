/*
 * Chooses what happens when a local file's tile is activated, based on the file's type. Player
 * bases open a player search popup over the file. Position lists switch to the position list page
 * with FastInitPositionListAsync as its initialiser. Any other type gets the empty commander.
 */
using System;
using System.Threading.Tasks;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Popups.Implementations;
using SolroRen.UserInterface.Popups.PlayerSearch;
using SolroRen.Util;

namespace SolroRen.Files
{
    class LocalFileCommanderProvider
    {
        ILocalFileProvider _localFileProvider;

        public LocalFileCommanderProvider(ILocalFileProvider localFileProvider)
        {
            _localFileProvider = localFileProvider;
        }

        public ICommander Get()
        {
            switch (_localFileProvider.Type)
            {
                case LocalFileType.PlayerBase:
                    return new SimpleCommanderForPopupObject(new SimplePopupObject(new PlayerSearchPopupObject(_localFileProvider)));

                case LocalFileType.PositionList:
                    return new SimpleCommanderForPageSwitch(TargetPage.PositionList, FastInitPositionListAsync);
            }

            return SimpleCommander.EmptyCommander;
        }

        /// <summary>
        /// Reads the list synchronously inside the loader callback, then stores selection index 0,
        /// the list and the display name in the temporary dictionary. If the header check fails,
        /// the loader never runs and the freshly constructed, unread list is stored.
        /// </summary>
        async Task FastInitPositionListAsync()
        {
            var pl = new Chess.PositionList.ChessPositionList();

            await _localFileProvider.OpenFileAsync(
                (reader) =>
                {
                    pl.Read(reader);
                    return Task.CompletedTask;
                });

            var td = IOC.Resolve<Misc.ITempDictionary>();
            td.SetTempData("PositionListSelection", 0);
            td.SetTempData("PositionList", pl);
            td.SetTempData("PositionListName", _localFileProvider.DisplayName);
        }
    }
}
