namespace AlienForms.Localizations.Languages
{
    /// <summary>
    /// The texts of the data download, one class for each language.
    /// </summary>
    internal interface ILanguageDownloadFiles
    {
        string Wait { get; }
        string LoadData { get; }
        string DataLoaded { get; }
        string DataSaved { get; }
        string FilesDownloaded { get; }
        string FilesNotDownloaded { get; }
        string FilesLoading { get; }
        string FilesLoaded { get; }
        string IncorrectPassword { get; }
        string NoInternet { get; }
        string ChooseButton { get; }
        string ChooseFile { get; }
    }
}
