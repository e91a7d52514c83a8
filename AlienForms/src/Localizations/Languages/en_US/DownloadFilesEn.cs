/*
 * English (en_US) texts for the data-download screen, exposed through ILanguageDownloadFiles so
 * the page can show wait, status, error and prompt messages in this language.
 */
namespace AlienForms.Localizations.Languages.en_US
{
    /// <summary>
    /// "Data download."
    /// </summary>
    internal class DownloadFilesEn : ILanguageDownloadFiles
    {
        public string Wait => "Wait...";
        public string LoadData => "Data download";
        public string DataLoaded => "Data successfuly downloaded";
        public string DataSaved => "Data successfully saved";
        /// <summary>
        /// Returns the same text as DataLoaded.
        /// </summary>
        public string FilesDownloaded => "Data successfuly downloaded";
        public string FilesNotDownloaded => "Download error";
        public string FilesLoading => "Data download";
        public string FilesLoaded => "Data successfuly downloaded. Choose required file.";
        public string IncorrectPassword => "Wrong password";
        public string NoInternet => "No internet connection";
        public string ChooseButton => "Choose";
        /// <summary>
        /// The embedded CRLF splits this prompt over two lines wherever it is shown.
        /// </summary>
        public string ChooseFile => "Choose directory\r\n with questionnaire data";
    }
}
