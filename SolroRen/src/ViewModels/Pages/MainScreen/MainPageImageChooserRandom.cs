/*
 * Picks one of ten bundled main-screen images at random when constructed and returns that same
 * image on every later call. The image is read through the resources provider passed to the
 * constructor.
 */
using SolroRen.Services;
using SolroRen.Util;
using System;
using System.IO;

namespace SolroRen.ViewModels.Pages.MainScreen
{
    public class MainPageImageChooserRandom : IMainPageImageChooser
    {
        private const int TOTAL_IMAGES = 10;

        private readonly int _currentImage;
        private readonly IResourcesProvider _resourceProvider = IOC.Resolve<IResourcesProvider>();

        public MainPageImageChooserRandom(IResourcesProvider resourcesProvider)
        {
            // Next(10) returns 0 to 9, so the resource names run from "Main.Img0.jpg" to
            // "Main.Img9.jpg". A roll of 3 gives "Main.Img3.jpg".
            _currentImage = new Random().Next(TOTAL_IMAGES);
            _resourceProvider = resourcesProvider;
        }

        public Stream GetMainScreenImage()
        {
            return _resourceProvider.ProvideImage(string.Format("Main.Img{0}.jpg", _currentImage));
        }
    }
}
