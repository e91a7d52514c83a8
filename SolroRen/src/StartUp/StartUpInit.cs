using SolroRen.Chess.Book;
using SolroRen.Chess.Database;
using SolroRen.Chess.Database.Implementations;
using SolroRen.Files.Download;
using SolroRen.Files.Download.Implementations;
using SolroRen.Services;
using SolroRen.Util;
using System.Threading.Tasks;

namespace SolroRen.StartUp
{
    /// <summary>
    /// Start-up work that runs while the splash shows: it registers the local files, the opening
    /// book with its extended info and the game databases, which the pages resolve, then loads the
    /// online configuration.
    /// </summary>
    public class StartUpInit
    {
        public async Task InitAsync()
        {
            var resources = IOC.Resolve<IResourcesProvider>();

            var localFiles = new UncheckedFileListProvider();
            localFiles.CreateFolderIfNecessary();
            IOC.RegisterInstance<ILocalFileListProvider>(localFiles);

            // The extended info is read against the book's entries, so the book loads first.
            var book = new Bittree();
            var reader = new FastReader();
            reader.InitReader(resources.ProvideBinary("Book.bin"));
            book.LoadBook(reader);
            IOC.RegisterInstance<IBitTree>(book);

            var extendedBookInfo = new ExtendedBookInfo();
            extendedBookInfo.LoadExtendedInfo(reader, book,
                resources.ProvideBinary("BookExtended.bin"),
                resources.ProvideBinary("BookLeela.bin"),
                resources.ProvideBinary("BookTips.bin"),
                resources.ProvideBinary("BookMoves.bin"));
            IOC.RegisterInstance<IExtendedBookInfo>(extendedBookInfo);

            var gameDatabases = new SimpleGameDatabasesProvider();
            await Task.WhenAll(gameDatabases.Init(resources));
            IOC.RegisterInstance<IGameDatabases>(gameDatabases);

            await Misc.Configuration.OnlineConfiguration.LoadAsync();
        }
    }
}
