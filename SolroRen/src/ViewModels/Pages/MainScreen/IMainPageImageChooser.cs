/*
 * Supplies the main screen image as a stream.
 */
using System.IO;

namespace SolroRen.ViewModels.Pages.MainScreen
{
    public interface IMainPageImageChooser
    {
        Stream GetMainScreenImage();
    }
}
