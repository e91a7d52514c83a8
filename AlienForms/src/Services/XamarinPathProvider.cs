/*
 * Supplies the local root directory as the documents folder reported by Environment.GetFolderPath.
 */
using SolroRen.Misc.Configuration;
using System;

namespace AlienForms.Services
{
    internal class XamarinPathProvider : LocalPathProvider
    {
        public override string GetRootDirectory()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }
    }
}
