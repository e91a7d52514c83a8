/*
 * Builds CDN download links. A folder constant from the base CdnLinkProvider picks a path segment,
 * and the link is the base address, that segment and the file name joined in that order, then
 * passed through RemoteHosts.Address. ConfigData uses it for sponsor files, passing
 * folder_sponsors and a name ending in ".ala".
 */
namespace SolroRen.Misc.Configuration
{
    /// <summary>
    /// Only the link building and the folder mapping live here; the folder constants are inherited
    /// from CdnLinkProvider.
    /// </summary>
    internal class Cdn77LinkProvider : CdnLinkProvider
    {
        /// <summary>
        /// The file name is added after the folder part with nothing in between.
        /// </summary>
        public override string ProvideLink(int folder, string fileName)
        {
            // Example: folder_sponsors with "ad0.ala" joins the base address, "sponsors/" and
            // "ad0.ala" before Address is applied.
            return SolroRen.Util.RemoteHosts.Address("https://content-cdn.example/" + GetFolder(folder) + fileName);
        }

        /// <summary>
        /// Turns a folder constant into a folder path. Note that folder_videopacks maps to
        /// "videostore/", folder_leela to "Lc0/", and an unknown number to the root.
        /// </summary>
        private string GetFolder(int folder)
        {
            // The checks run from top to bottom and the first match wins, so if two constants ever
            // shared a value, the earlier folder would be chosen.
            if (folder == folder_games)
            {
                return "games/";
            }

            if (folder == folder_tournaments)
            {
                return "tournaments/";
            }

            if (folder == folder_sponsors)
            {
                return "sponsors/";
            }

            if (folder == folder_advertisers)
            {
                return "advertisers/";
            }

            if (folder == folder_videos)
            {
                return "videos/";
            }

            if (folder == folder_engines)
            {
                return "engines/";
            }

            if (folder == folder_blogs)
            {
                return "blogs/";
            }

            if (folder == folder_blogimages)
            {
                return "blogimages/";
            }

            if (folder == folder_rss)
            {
                return "rss/";
            }

            if (folder == folder_videoads)
            {
                return "videoads/";
            }

            if (folder == folder_liveimages)
            {
                return "liveimages/";
            }

            if (folder == folder_videoads2)
            {
                return "videoads2/";
            }

            if (folder == folder_videoads3)
            {
                return "videoads3/";
            }

            if (folder == folder_notifications)
            {
                return "notifications/";
            }

            if (folder == folder_dailypositions)
            {
                return "dailypositions/";
            }

            if (folder == folder_bookstoreads)
            {
                return "bookstoreads/";
            }

            if (folder == folder_videopacks)
            {
                return "videostore/";
            }

            if (folder == folder_fhd)
            {
                return "fhd/";
            }

            if (folder == folder_openings)
            {
                return "openings/";
            }

            if (folder == folder_download)
            {
                return "download/";
            }

            if (folder == folder_premium)
            {
                return "premium/";
            }

            if (folder == folder_obb)
            {
                return "obb/";
            }

            // This segment is returned exactly as written, including its mixed case, unlike the
            // all-lowercase segments above.
            if (folder == folder_leela)
            {
                return "Lc0/";
            }

            // An unmatched number raises no error, so a wrong constant only shows up as a link
            // pointing at the wrong place.
            return "";
        }
    }
}
