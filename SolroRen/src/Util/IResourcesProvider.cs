/*
 * Opens binary and image resources by file name and returns them as streams.
 */
using System.IO;

namespace SolroRen.Util
{
    public interface IResourcesProvider
    {
        Stream ProvideBinary( string file );
        Stream ProvideImage( string file );
    }
}
