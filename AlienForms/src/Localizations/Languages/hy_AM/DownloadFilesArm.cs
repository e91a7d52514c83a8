/*
 * Armenian (hy_AM) implementation of ILanguageDownloadFiles, giving the same set of
 * download-screen messages as the other language classes so the page can switch between them
 * without changes.
 */
namespace AlienForms.Localizations.Languages.hy_AM
{
    /// <summary>
    /// Տվյալների ներբեռնում:
    /// </summary>
    internal class DownloadFilesArm : ILanguageDownloadFiles
    {
        public string Wait => "Սպասեք...:";
        public string LoadData => "Տվյալների ներբեռնում:";
        public string DataLoaded => "Տվյալները հաջողությամբ ներբեռնվեցին:";
        public string DataSaved => "Տվյալները հաջողությամբ պահեցին:";
        public string FilesDownloaded => "Տվյալները հաջողությամբ ներբեռնվեցին";
        public string FilesNotDownloaded => "Ներբեռնման սխալ";
        public string FilesLoading => "Տվյալների ներբեռնում";
        public string FilesLoaded => "Տվյալները հաջողությամբ ներբեռնվեցին: Ընտրեք անհրաժեշտ տվյալների թղթապանակը:";
        public string IncorrectPassword => "Սխալ գաղտնաբառ";
        public string NoInternet => "Բացակայում է ինտերնետ կապը";
        public string ChooseButton => "Ընտրեցեք";
        /// <summary>
        /// Unlike the English and Russian versions, this prompt contains no CRLF, so it stays a
        /// single line of text.
        /// </summary>
        public string ChooseFile => "Ընտրեցեք տվյալների թղթապանակը";
    }
}
