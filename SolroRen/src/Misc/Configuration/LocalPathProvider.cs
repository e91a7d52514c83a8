/*
 * Maps a numeric local folder id and a file name to a path under a root directory supplied by a
 * subclass, using a directory named "fl" + id + "d" for each folder. Its constructor creates every
 * folder from folder_min to folder_max that does not yet exist, so building any subclass instance
 * prepares the whole on-disk layout. ProvidePath is virtual, so a subclass can change the scheme,
 * and the constructor uses that same method to name the directories.
 */
using System.IO;

namespace SolroRen.Misc.Configuration
{
    public abstract class LocalPathProvider
    {
        /// <summary>
        /// The loop calls the abstract GetRootDirectory and virtual ProvidePath before the subclass
        /// constructor body has run. A subclass must therefore be able to answer them from field
        /// initialisers or static data alone.
        /// </summary>
        public LocalPathProvider()
        {
            for (var folder = folder_min; folder <= folder_max; folder++)
            {
                string dirPath = ProvidePath(folder, "");
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }
            }
        }
#region Folder definitions

        /// <summary>
        /// folder_min and folder_max bound the creation loop. A new folder id needs folder_max
        /// moved to it, or its directory will not be created here.
        /// </summary>
        public const int folder_min = folder_appdata;
        public const int folder_appdata = 0;
        public const int folder_alienchess = 1;
        public const int folder_privatepropositions = 2;
        public const int folder_mytournaments = 3;
        public const int folder_backup = 4;
        public const int folder_obb = 5;
        public const int folder_sponsors = 6;
        public const int folder_advertisers = 7;
        public const int folder_videos = 8;
        public const int folder_news = 9;
        public const int folder_publicblog = 10;
        public const int folder_blogimages = 11;
        public const int folder_blogs = 12;
        public const int folder_publicpropositions = 13;
        public const int folder_myteams = 14;
        public const int folder_myleagues = 15;
        public const int folder_temp = 16;
        public const int folder_videopacks = 17;
        public const int folder_videoads = 18;
        public const int folder_liveimages = 19;
        public const int folder_imgcache = 20;
        public const int folder_imglogos = 21;
        public const int folder_imgmsis = 22;
        public const int folder_imgbroadcasters = 23;
        public const int folder_records = 24;
        public const int folder_notifications = 25;
        public const int folder_privatenotifications = 26;
        public const int folder_liveheaders = 27;
        public const int folder_dailypositions = 28;
        public const int folder_scripts = 29;
        public const int folder_bookstores = 30;
        public const int folder_notificationanalytics = 31;
        public const int folder_alarm = 32;
        public const int folder_decisions = 33;
        public const int folder_openingstore = 34;
        public const int folder_broadcasterimages = 35;
        public const int folder_roundrobin = 36;
        public const int folder_quests = 37;
        public const int folder_premium = 38;
        public const int folder_gaming = 39;
        public const int folder_working_stockfish = 40;
        public const int folder_working_ethereal = 41;
        public const int folder_working_leela = 42;
        public const int folder_max = folder_working_leela;
#endregion

        public abstract string GetRootDirectory();

        public virtual string ProvidePath(int folder, string fileName)
        {
            // For example, folder 6 with "a.ala" gives <root>/fl6d/a.ala. An empty file name
            // yields the folder path itself, which the constructor relies on.
            string val = string.Format("fl{0}d", folder);
            return Path.Combine(GetRootDirectory(), val, fileName);
        }
    }
}
