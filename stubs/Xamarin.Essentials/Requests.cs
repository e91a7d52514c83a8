// Stand-in for Xamarin.Essentials' Browser, Email and Share (the served package only throws off a
// device): each checks what the app asks, as the platform would, and hands it to the device through
// EssentialsDevice.Requested.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Browser
    {
        public static Task OpenAsync(string uri)
        {
            EssentialsDevice.Request("browser " + new Uri(uri).AbsoluteUri);
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Only the recipients are kept, whereas Xamarin.Essentials' EmailMessage also carries Subject,
    /// Body, Cc, Bcc and Attachments.
    /// </summary>
    public class EmailMessage
    {
        public List<string> To { get; set; } = new List<string>();
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            EssentialsDevice.Request("email " + string.Join(",", message?.To ?? new List<string>()));
            return Task.CompletedTask;
        }
    }

    public class ShareFile
    {
        public ShareFile(string fullPath)
        {
            FullPath = fullPath ?? throw new ArgumentNullException(nameof(fullPath));
        }

        public string FullPath { get; }
    }

    /// <summary>
    /// Unlike Xamarin.Essentials, this stub's request has no Title and no parameterless
    /// constructor.
    /// </summary>
    public class ShareFileRequest
    {
        public ShareFileRequest(ShareFile file)
        {
            File = file;
        }

        public ShareFile File { get; set; }
    }

    public class ShareTextRequest
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Uri { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareFileRequest request)
        {
            if (request?.File == null)
                throw new ArgumentException("No file to share.");
            if (!File.Exists(request.File.FullPath))
                throw new FileNotFoundException("The file to share does not exist.", request.File.FullPath);
            EssentialsDevice.Request("share-file " + request.File.FullPath);
            return Task.CompletedTask;
        }

        public static Task RequestAsync(ShareTextRequest request)
        {
            if (string.IsNullOrEmpty(request?.Text) && string.IsNullOrEmpty(request?.Uri))
                throw new ArgumentException("Nothing to share.");
            EssentialsDevice.Request("share-text " + request.Title + " " + (request.Uri ?? request.Text));
            return Task.CompletedTask;
        }
    }
}
