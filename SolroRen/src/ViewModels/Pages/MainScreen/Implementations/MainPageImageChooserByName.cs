using SolroRen.Util;
using System.IO;

namespace SolroRen.ViewModels.Pages.MainScreen.Implementations
{
    /// <summary>
    /// Always gives the main screen image of the name it was built with.
    /// </summary>
    public class MainPageImageChooserByName : IMainPageImageChooser
    {
        private readonly IResourcesProvider _resourceProvider;
        private readonly string _imageName;

        public MainPageImageChooserByName(IResourcesProvider resourcesProvider, string imageName)
        {
            _resourceProvider = resourcesProvider;
            _imageName = imageName;
        }

        public Stream GetMainScreenImage()
        {
            return _resourceProvider.ProvideImage(_imageName);
        }
    }
}
