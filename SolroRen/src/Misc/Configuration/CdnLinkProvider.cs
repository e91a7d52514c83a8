/*
 * Abstract mapper from a numeric CDN folder id and a file name to a download link. Concrete
 * subclasses decide the link format, and ConfigData uses it to fetch sponsor files.
 */
namespace SolroRen.Misc.Configuration
{
    /// <summary>
    /// Privide links to files on CDN. The division to folders is for possible future extensions.
    /// </summary>
    internal abstract class CdnLinkProvider
    {
        /// <summary>
        /// These ids are numbered separately from LocalPathProvider's constants: sponsors is 2 here
        /// but 6 there. Pass only a CdnLinkProvider constant to ProvideLink, or a different folder
        /// is addressed.
        /// </summary>
        public const int folder_tournaments = 0;
        public const int folder_games = 1;
        public const int folder_sponsors = 2;
        public const int folder_advertisers = 3;
        public const int folder_videos = 4;
        public const int folder_engines = 5;
        public const int folder_blogs = 6;
        public const int folder_blogimages = 7;
        public const int folder_rss = 8;
        public const int folder_videoads = 9;
        public const int folder_liveimages = 10;
        public const int folder_videoads2 = 11;
        public const int folder_videoads3 = 12;
        public const int folder_notifications = 13;
        public const int folder_dailypositions = 14;
        public const int folder_bookstoreads = 15;
        public const int folder_videopacks = 16;
        public const int folder_fhd = 17;
        public const int folder_openings = 18;
        public const int folder_download = 19;
        public const int folder_premium = 20;
        public const int folder_obb = 21;
        public const int folder_leela = 22;

        public abstract string ProvideLink(int folder, string fileName);
    }
}
