/*
 * Opens embedded resources from the executing assembly as streams. Each manifest name is a fixed
 * prefix, a folder segment and the file name.
 */
using SolroRen.Util;
using System.IO;
using System.Reflection;

namespace AlienForms.Services
{
    public class ResourceProvider : IResourcesProvider
    {
        public Stream ProvideBinary(string file)
        {
            Assembly _assembly = Assembly.GetExecutingAssembly();

            // For file "a.bin" the requested name is "AlienForms.BinaryResources.a.bin".
            return _assembly.GetManifestResourceStream("AlienForms." + "BinaryResources." + file);
        }

        public Stream ProvideImage(string file)
        {
            Assembly _assembly = Assembly.GetExecutingAssembly();

            return _assembly.GetManifestResourceStream("AlienForms." + "Images." + file);
        }
    }
}
