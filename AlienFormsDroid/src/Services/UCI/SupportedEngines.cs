/*
 * Resolves a package name to its engine display name, using the package list returned by
 * AndroidEngineRespectedPackagesProvider when SupportedEnginesList is built. SupportedEngine holds
 * a name, file size and hash.
 */
using System.Collections.Generic;

namespace AlienForms.Droid.Services.UCI
{
    internal class SupportedEngine
    {
        public int _fileSize;
        public string _hash;
        public string _name;

        public SupportedEngine(string name, int fileSize, string hash)
        {
            _name = name;
            _fileSize = fileSize;
            _hash = hash;
        }
    }

    internal class SupportedEnginesList
    {
        private readonly List<RespectedPackage> _respectedPackages;

        public SupportedEnginesList()
        {
            _respectedPackages = AndroidEngineRespectedPackagesProvider.Get();
        }

        /// <summary>
        /// Searches in list order, so the first entry for a package wins; when nothing matches,
        /// name is null and the method returns false.
        /// </summary>
        public bool GetEngineInfo(string package, out string name)
        {
            for (int i = 0; i < _respectedPackages.Count; i++)
            {
                if (_respectedPackages[i]._package == package)
                {
                    name = _respectedPackages[i]._name;
                    return true;
                }
            }

            name = null;
            return false;
        }
    }
}
