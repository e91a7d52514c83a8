/*
 * Maps a top-image kind to a PNG resource name and returns the image stream that the given
 * resources provider supplies for it.
 */
using System.IO;
using SolroRen.UserInterface.Images;
using SolroRen.Util;

namespace AlienForms.CustomControls.FullHdImage
{
    internal class TopImageStreamProvider
    {
        public static Stream Get(IResourcesProvider resourcesProvider, TopImageType topImageType)
        {
            string fileName;
            switch (topImageType)
            {
                case TopImageType.EngineInstall:
                    fileName = "Computer";
                    break;
                case TopImageType.DownloadDataFiles:
                    fileName = "DataFiles";
                    break;
                case TopImageType.DataIntegrity:
                    fileName = "Integrity";
                    break;
                // Any unlisted kind falls back to the same image as EngineInstall.
                default:
                    fileName = "Computer";
                    break;
            }

            // For example, DataIntegrity yields the name "TopImages.Integrity.png".
            return resourcesProvider.ProvideImage("TopImages." + fileName + ".png");
        }
    }
}
