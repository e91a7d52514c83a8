/*
 * Manages the LocalFiles folder inside the user's documents folder. GetLocalFiles opens every file
 * there, of any extension, as an UncheckedLocalFileProvider that reads its header, then sorts them
 * by type and then by display name. GetRecommendedFilePath builds an "f"-prefixed ".ali" name from
 * the type and display name through MyRijndael.GetUniqueName.
 */
using System.Collections.Generic;
using System.IO;
using SolroRen.Files.Implementations;
using SolroRen.Util;

namespace SolroRen.Files.Download.Implementations
{
    class UncheckedFileListProvider : ILocalFileListProvider
    {
        readonly string _folder;

        public UncheckedFileListProvider()
        {
            _folder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "LocalFiles");
        }

        public void CreateFolderIfNecessary()
        {
            // Does nothing when the folder already exists. Call it before GetLocalFiles, since
            // Directory.GetFiles throws when the folder does not exist.
            Directory.CreateDirectory(_folder);
        }

        public string GetDirectory()
        {
            return _folder;
        }

        public string GetRecommendedFilePath(ILocalFileProvider file)
        {            
            return Path.Combine(_folder, "f" + MyRijndael.GetUniqueName(string.Format("{0}{1}", file.Type, file.DisplayName), 10) + ".ali"); 
        }

        public List<ILocalFileProvider> GetLocalFiles()
        {
            var lfl = new List<ILocalFileProvider>();

            var files = Directory.GetFiles(_folder);
            if (files == null)
            {
                return lfl;
            }

            for (int i=0; i < files.Length; i++)
            {
                lfl.Add(new UncheckedLocalFileProvider(files[i]));
            }

            // Within one type, string.Compare orders names by the current culture.
            lfl.Sort(Compare);

            return lfl;
        }

        /// <summary>
        /// A file with a bad header has a null DisplayName, which sorts before the names of its type.
        /// </summary>
        private int Compare(ILocalFileProvider a, ILocalFileProvider b)
        {
            if (a.Type < b.Type) return -1;
            if (a.Type > b.Type) return 1;

            return string.Compare(a.DisplayName, b.DisplayName);
        }
    }
}
