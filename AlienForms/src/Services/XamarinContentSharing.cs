/*
 * Opens the platform share sheet through Xamarin.Essentials Share, either for a single file at a
 * path or for a link with a title.
 */
using SolroRen.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace AlienForms.Services
{
    internal class XamarinContentSharing : IContentSharing
    {
        public Task ShareImage(string path)
        {
            return Share.RequestAsync(new ShareFileRequest(new ShareFile(path)));
           }

        public Task ShareLink(string title, string uri)
        {
            return Share.RequestAsync(new ShareTextRequest
            {
                Title = title,
                Uri = uri
            });
        }
    }
}
