/*
 * Lists the kinds of top image: default, engine install, data-file download and data integrity.
 */
namespace SolroRen.UserInterface.Images
{
    public enum TopImageType
    {
        Default,
        EngineInstall,
        DownloadDataFiles,
        DataIntegrity
    }
}
