/*
 * Downloads three JSON string maps, fetched under "CNT/WP", "CNT/WS" and a key built from the
 * current culture's LCID. From them it picks the opening-page image and link, notification
 * messages, ad names and tournament details, then makes sure each bottom-ad file is on disk and
 * loads it as SponsorData. LoadOnlineConfiguration fills the private fields that the getters and
 * GetRandomAd return, so those give null until a load succeeds. Any exception during the load,
 * including a failed CDN download, is caught; ResetValues then clears every field and false is
 * returned. AddAdsToDownload expands each ad name into numbered files before the download.
 */
namespace SolroRen.Misc.Configuration
{
    using SolroRen.Graphics.Bitmap;
    using SolroRen.Graphics.Resolution;
    using SolroRen.Services;
    using SolroRen.Util;
    using Newtonsoft.Json;

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;

    internal class ConfigData : IConfigData
    {
        #region Private fields
        /// <summary>
        /// _rnd is used only by GetRandomAd to choose among the loaded bottom ads.
        /// </summary>
        private Random _rnd = new Random();
        private string _mainImage;
        private string _mainLink;
        private List<string> _messages = new List<string>();
        private List<SponsorData> _bottomAdList = new List<SponsorData>();
        private string _tournamentToFollowName;
        private string _tournamentToFollowDate;
        private string _tournamentToFollowLink;
        private string _tournamentToFollowInfo;
        #endregion
        #region IConfigData interface
        public string GetMainImage() => _mainImage;

        public string GetMainLink() => _mainLink;

        /// <summary>
        /// Returns one loaded ad chosen uniformly by index, or null before a successful load or
        /// after a reset. An ad that appears twice in _bottomAdList is twice as likely to be
        /// picked.
        /// </summary>
        public ISponsorData GetRandomAd()
        {
            if (_bottomAdList.Count == 0)
            {
                return null;
            }

            return _bottomAdList[_rnd.Next(_bottomAdList.Count)];
        }

        public string GetTournamentDate() => _tournamentToFollowDate;

        public string GetTournamentInfo() => _tournamentToFollowInfo;

        public string GetTournamentLink() => _tournamentToFollowLink;

        public string GetTournamentName() => _tournamentToFollowName;

        public async Task<bool> LoadOnlineConfiguration(IDataProvider dbProvider)
        {
            try
            {
                //Load the configuration = online stored information
                var jsonWP = await dbProvider.DownloadString("CNT/WP");
                var jsonWS = await dbProvider.DownloadString("CNT/WS");
                // The third request key is the culture's numeric LCID, so which language map is
                // fetched depends on the device culture at the moment of the call.
                var jsonLANG = await dbProvider.DownloadString("CNT/" + System.Globalization.CultureInfo.CurrentCulture.LCID.ToString());

                // A null or empty download yields an empty map, so a missing document just
                // contributes no keys. Malformed JSON throws and sends the whole load to the catch
                // block.
                Dictionary<string, string> dictWP = String.IsNullOrEmpty(jsonWP) ? new Dictionary<string, string>() : JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonWP);
                Dictionary<string, string> dictLang = String.IsNullOrEmpty(jsonLANG) ? new Dictionary<string, string>() : JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonLANG);
                Dictionary<string, string> dictWS = String.IsNullOrEmpty(jsonWS) ? new Dictionary<string, string>() : JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonWS);

                // The list order sets precedence: for the opening page, the first map holding "IM"
                // wins. Messages and ad names are gathered from the maps in this same order.
                List<Dictionary<string, string>> daList = new List<Dictionary<string, string>>() { dictWP, dictLang, dictWS };

                //SET MAIN (OPENING) PAGE
                for (int i = 0; i < daList.Count; i++)
                {
                    // C# COPY OF ONCE FROM JAVA TO GET MAIN PAGE (OPENING PAGE)
                    if (daList[i].ContainsKey("IM"))
                    {
                        // LN is read from the same map as IM. If that map lacks LN, TryGetValue
                        // sets _mainLink to null even when another map has one.
                        daList[i].TryGetValue("IM", out _mainImage);
                        daList[i].TryGetValue("LN", out _mainLink);
                        break;
                    }
                }

                //SET MESSAGES
                for (int i = 0; i < daList.Count; i++)
                {
                    // C# COPY OF ONCE FROM JAVA TO GET NOTIFICATION MESSAGES
                    if (daList[i].TryGetValue("MS", out string val) && val.Length > 0)
                    {
                        // The value is trimmed and split on '#' with empty segments kept, so
                        // "a##b" adds "a", "" and "b". _messages is appended to, not cleared, on
                        // each successful call.
                        _messages.AddRange(val.Trim().Split('#'));
                    }
                }

                //LOAD ADS
                List<AdToDownload> lstBottomAds = new List<AdToDownload>();
                List<AdToDownload> fullAds = new List<AdToDownload>();

                // C# COPY OF ONCE FROM JAVA TO GET ADVERTISEMENT PARAMETERS
                for (int i = 0; i < 3; i++)
                {
                    // Each map's "AD" value is expanded separately, so the same name in two maps
                    // adds its numbered files twice. The download step skips the repeat, but the
                    // load step reads the file again and adds it twice.
                    if (daList[i].TryGetValue("AD", out string val))
                    {
                        AddAdsToDownload(val, lstBottomAds);
                    }
                }

                // C# COPY OF ONCE FROM JAVA TO GET FULL-SCREEN ADVERTISEMENT PARAMETERS
                for (int i = 0; i < 3; i++)
                {
                    if (daList[i].TryGetValue("FD", out string val))
                    {
                        AddAdsToDownload(val, fullAds);
                    }
                }

                // C# COPY FROM JAVA TO GET CONCRETE TOURNAMENT INFO
                _tournamentToFollowName = dictWS.TryGetValue("NM", out string val0) ? val0 : _tournamentToFollowName;
                _tournamentToFollowDate = dictWS.TryGetValue("DT", out string val1) ? val1 : _tournamentToFollowDate;
                _tournamentToFollowInfo = dictWS.TryGetValue("TAB", out string val2) ? val2 : _tournamentToFollowInfo;
                _tournamentToFollowLink = dictWS.TryGetValue("FC", out string val3) ? val3 : _tournamentToFollowLink;

                //DOWNLOAD ADS IF THE FILE DOES NOT EXIST
                CdnLinkProvider linkProvider = CommonServiceLocator.ServiceLocator.Current.GetInstance<CdnLinkProvider>();
                LocalPathProvider pathProvider = CommonServiceLocator.ServiceLocator.Current.GetInstance<LocalPathProvider>();
                for (int i = 0; i < lstBottomAds.Count; i++)
                {
                    string tmpName = lstBottomAds[i].file + ".ala";
                    string pth = pathProvider.ProvidePath(LocalPathProvider.folder_sponsors, tmpName);
                    // Only missing files are downloaded, so a file already on disk is reused even
                    // if the CDN copy has changed.
                    if (!System.IO.File.Exists(pth))
                    {
                        string fullLink = linkProvider.ProvideLink(CdnLinkProvider.folder_sponsors, tmpName);
                        bool res = await dbProvider.DownloadFileFromCDN(pth, fullLink);
                        if (!res)
                        {
                            // A failed download throws so that the catch block resets every field;
                            // a partial ad set is not kept.
                            throw new Exception();
                        }
                    }
                }

                //LOAD ADS FROM FILE SYSTEM
                FastReader fr = new FastReader();
                IBitmapFactory bitmapFactory = CommonServiceLocator.ServiceLocator.Current.GetInstance<IBitmapFactory>();
                for (int i = 0; i < lstBottomAds.Count; i++)
                {
                    string tmpName = lstBottomAds[i].file + ".ala";
                    // FileMode.Open throws if the file is absent at this point, which also ends in
                    // the reset path.
                    using (FileStream fis = new FileStream(pathProvider.ProvidePath(LocalPathProvider.folder_sponsors, tmpName), FileMode.Open, FileAccess.Read))
                    {
                        fr.InitReader(fis, int.MaxValue);
                        SponsorData val = new SponsorData();
                        var screenParameters = IOC.Resolve<IResolutionProvider>();
                        // With readID true, Read first skips a leading uint before the strings.
                        // The same ad size is passed as both width and height, so the bitmap is
                        // requested square.
                        val.Read(fr, bitmapFactory, true, screenParameters.AdImageSizePixelsF, screenParameters.AdImageSizePixelsF, true);
                        _bottomAdList.Add(val);
                    }
                }

                return true;

            }
            catch (Exception se)
            {
                String q = se.Message;
                ResetValues();
                return false;
            }
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Reset all the values to their defaults. If the download fails midway it is important
        /// not to provide partial configuration as it might for example present the landing
        /// page with the wrong image or link.
        /// </summary>
        private void ResetValues()
        {
            _mainImage = null;
            _mainLink = null;
            _messages = new List<string>();
            _bottomAdList = new List<SponsorData>();
            _tournamentToFollowName = null;
            _tournamentToFollowDate = null;
            _tournamentToFollowLink = null;
            _tournamentToFollowInfo = null;
        }

        /// <summary>
        /// Splits the trailing decimal digits off the name as a count N and adds entries name0
        /// through nameN. For example, "spon12" parses '2'*1 + '1'*10 = 12, leaves "spon" and adds
        /// spon0 to spon12, thirteen entries. "spon" with no digits gives N = 0 and one entry,
        /// "spon0". An empty string gives -1 and adds nothing.
        /// </summary>
        internal static void AddAdsToDownload(string deltaSponsorToShow, List<AdToDownload> atdList)
        {
            //the number of the form will be at the end of the advertisement name: the name has the following form: <name><num>
            int num = 0;
            if (deltaSponsorToShow.Length > 0)
            {
                int mul = 1;
                // An all-digit string leaves an empty name.
                while (deltaSponsorToShow.Length > 0 && char.IsDigit(deltaSponsorToShow[deltaSponsorToShow.Length - 1]))
                {
                    // Digits are read right to left, so mul grows by ten at each step to place
                    // each digit.
                    num += (deltaSponsorToShow[deltaSponsorToShow.Length - 1] - '0') * mul;
                    deltaSponsorToShow = deltaSponsorToShow.Remove(deltaSponsorToShow.Length - 1);
                    mul *= 10;
                }
            }
            else
            {
                num = -1;
            }

            for (int i = 0; i <= num; i++)
            {
                AdToDownload tmp = new AdToDownload();
                tmp.file = deltaSponsorToShow + i;
                tmp.probability = 1.0f;
                atdList.Add(tmp);
            }
        }
        #endregion
    }
}
