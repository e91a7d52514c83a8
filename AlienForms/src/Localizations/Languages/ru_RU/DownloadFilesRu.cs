/*
 * Russian (ru_RU) texts for the data-download screen, behind ILanguageDownloadFiles; every
 * property returns a fixed literal.
 */
namespace AlienForms.Localizations.Languages.ru_RU
{
    /// <summary>
    /// Загрузка данных.
    /// </summary>
    internal class DownloadFilesRu : ILanguageDownloadFiles
    {
        public string Wait => "Ждите...";
        public string LoadData => "Загрузка данных";
        public string DataLoaded => "Данные успешно загружены";
        public string DataSaved => "Данные успешно сохранены";
        public string FilesDownloaded => "Данные успешно загружены";
        public string FilesNotDownloaded => "Ошибка загрузки";
        public string FilesLoading => "Загрузка данных";
        /// <summary>
        /// Joins the success message with the prompt to pick a file.
        /// </summary>
        public string FilesLoaded => "Данные успешно загружены. Выберите нужный файл.";
        public string IncorrectPassword => "Неверный пароль";
        public string NoInternet => "Нет интернета";
        public string ChooseButton => "Выбрать";
        /// <summary>
        /// The embedded CRLF splits this prompt over two lines, as in the English version.
        /// </summary>
        public string ChooseFile => "Выберите директорию\r\nс данными анкет";
    }
}
