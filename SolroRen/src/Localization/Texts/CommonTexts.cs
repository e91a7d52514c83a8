/*
 * Every translated property calls Translate on each read, which picks one of three literals by the
 * current CultureString. A property read after a language change gives the new language, while a
 * string already taken keeps the old one. The platform and engine names are fixed and read the
 * same in every language.
 */
namespace SolroRen.Localization.Texts
{
    /// <summary>
    /// The texts of the app in the current language: English, Russian or Armenian. The language is
    /// the one SimpleSupportedLanguages chose last; a text read before a change keeps the old one.
    /// </summary>
    public static class CommonTexts
    {
        /// <summary>
        /// Culture string of the current language; any other than Russian or Armenian is English.
        /// </summary>
        internal static string CultureString { get; set; } = "en-US";

        /// <summary>
        /// Chooses among the three strings by an exact, case-sensitive match on CultureString:
        /// "ru-RU" gives russian and "hy-AM" gives armenian. Anything else gives english, "ru-ru"
        /// and "ru" included.
        /// </summary>
        internal static string Translate(string english, string russian, string armenian)
        {
            switch (CultureString)
            {
                case "ru-RU":
                    return russian;
                case "hy-AM":
                    return armenian;
                // A null CultureString also ends here, since a switch on a null string matches no
                // case.
                default:
                    return english;
            }
        }

        /// <summary>
        /// Texts for navigation, the command line and the player name field.
        /// </summary>
        public static string AlienChess => Translate("Chess", "Шахматы", "Շախմատ");
        public static string Menu => Translate("Menu", "Меню", "Ընտրացանկ");
        public static string GoBack => Translate("Go back", "Назад", "Հետ");
        public static string GoToBoard => Translate("To the board", "К доске", "Դեպի տախտակ");
        public static string Execute => Translate("Execute", "Выполнить", "Կատարել");
        public static string CommandLinePlaceholder => Translate("Type a command", "Введите команду", "Մուտքագրեք հրամանը");
        public static string TypePlayerName => Translate("Type a player's name", "Введите имя игрока", "Մուտքագրեք խաղացողի անունը");
        public static string MainPageBottomText => Translate("Choose what to open", "Выберите, что открыть", "Ընտրեք, թե ինչ բացել");
        /// <summary>
        /// Piece letters in the order rook, knight, bishop, queen, king; each translation also has
        /// five letters, kept in the same piece order.
        /// </summary>
        public static string RNBQK => Translate("RNBQK", "ЛКСФК", "ՆՁՓԹԱ");

        public static string AboutAuthorTitle => Translate("About the author", "Об авторе", "Հեղինակի մասին");
        /// <summary>
        /// The text names the Contact us tile by its label, in each language the same words as
        /// ContactUs. A change to ContactUs has to be made here too, or the two will no longer
        /// match.
        /// </summary>
        public static string AboutAuthorText => Translate(
            "The app is written by a chess player and programmer. Questions and ideas are welcome through the Contact us tile.",
            "Приложение написал шахматист и программист. Вопросы и идеи присылайте через плитку «Написать нам».",
            "Հավելվածը գրել է շախմատիստ և ծրագրավորող։ Հարցերն ու գաղափարները ուղարկեք «Կապ մեզ հետ» սալիկով։");
        public static string AboutAppTitle => Translate("About the app", "О приложении", "Հավելվածի մասին");
        public static string AboutAppText => Translate(
            "Study chess openings with an opening book, master games and your own player bases, and play the positions out against a chess engine.",
            "Изучайте дебюты по дебютной книге, партиям мастеров и своим базам игроков и разыгрывайте позиции против шахматного движка.",
            "Ուսումնասիրեք դեբյուտները դեբյուտային գրքով, վարպետների պարտիաներով և ձեր խաղացողների բազաներով, և խաղարկեք դիրքերը շախմատային շարժիչի դեմ։");

        /// <summary>
        /// Tile labels; ThemeLight and ThemeDark name the two theme choices.
        /// </summary>
        public static string TileAboutAuthor => Translate("Author", "Автор", "Հեղինակ");
        public static string TileCmd => Translate("Command line", "Командная строка", "Հրամանի տող");
        public static string TileLanguage => Translate("Language", "Язык", "Լեզու");
        public static string TileTheme => Translate("Theme", "Тема", "Թեմա");
        public static string ThemeLight => Translate("Light", "Светлая", "Բաց");
        public static string ThemeDark => Translate("Dark", "Тёмная", "Մուգ");
        public static string ContactUs => Translate("Contact us", "Написать нам", "Կապ մեզ հետ");
        public static string EngineTile => Translate("Engine", "Движок", "Շարժիչ");

        /// <summary>
        /// Share texts: a store link for this app or for the engines, or the board as an image.
        /// </summary>
        public static string ShareLinkToStoreTitle => Translate("Share a store link", "Поделиться ссылкой на магазин", "Կիսվել խանութի հղումով");
        public static string ShareGooglePlayLink => Translate("Link to this app", "Ссылка на это приложение", "Հղում այս հավելվածին");
        public static string ShareEnginesGooglePlayLink => Translate("Link to the engines", "Ссылка на движки", "Հղում շարժիչներին");
        public static string ShareBoardAsImage => Translate("Share the board as an image", "Поделиться доской как картинкой", "Կիսվել տախտակով որպես նկար");

        /// <summary>
        /// Platform names are not passed through Translate, so they read the same in every
        /// language.
        /// </summary>
        public static string AndroidOS => "Android";
        public static string IphoneOS => "iOS";
        public static string WindowsOS => "Windows";

        /// <summary>
        /// Engine menu texts for choosing an engine, finding none installed, or installing one.
        /// </summary>
        public static string EngineMenuSelectEngineToUse => Translate("Choose the engine to use", "Выберите движок", "Ընտրեք շարժիչը");
        public static string EngineMenuNoEngineInstalled => Translate("No engine is installed", "Движок не установлен", "Շարժիչ տեղադրված չէ");
        public static string EngineMenuInstallEngine => Translate("Install an engine", "Установить движок", "Տեղադրել շարժիչ");
        public static string OurEnginePackage => Translate("Our engine package", "Наш пакет движков", "Մեր շարժիչների փաթեթը");
        /// <summary>
        /// Engine names are kept as they are in every language.
        /// </summary>
        public static string EngineNameStockfish => "Stockfish";
        public static string EngineNameLc0 => "Lc0";
        public static string EngineNameEthereal => "Ethereal";
        /// <summary>
        /// The colour named is the one the user plays; the engine takes the other side.
        /// </summary>
        public static string PlayWithWhiteAgainstEngine => Translate("Play White against the engine", "Играть белыми против движка", "Խաղալ սպիտակներով շարժիչի դեմ");
        public static string PlayWithBlackAgainstEngine => Translate("Play Black against the engine", "Играть чёрными против движка", "Խաղալ սևերով շարժիչի դեմ");

        /// <summary>
        /// Titles of the opening book's information tiles.
        /// </summary>
        public static string BookInfoTileCrossroads => Translate("Crossroads", "Развилки", "Խաչմերուկներ");
        public static string BookInfoTileLeelaTip => Translate("Network tips", "Советы нейросети", "Նեյրոցանցի խորհուրդներ");
        public static string BookInfoTileNibblers => Translate("Nibblers", "Ловушки", "Թակարդներ");
        public static string BookInfoTileTricks => Translate("Tricks", "Хитрости", "Հնարքներ");

        /// <summary>
        /// Texts for the player games list: which colour's games to show, how to sort them, and
        /// opening one on the board.
        /// </summary>
        public static string ShowWhiteGames => Translate("Games with White", "Партии белыми", "Պարտիաներ սպիտակներով");
        public static string ShowBlackGames => Translate("Games with Black", "Партии чёрными", "Պարտիաներ սևերով");
        public static string SortGamesByGame => Translate("Sort by game", "Сортировать по партии", "Դասավորել ըստ պարտիայի");
        public static string SortGamesByDate => Translate("Sort by date", "Сортировать по дате", "Դասավորել ըստ ամսաթվի");
        public static string AnalysePlayerGame => Translate("Analyse the game on the board", "Анализировать партию на доске", "Վերլուծել պարտիան տախտակին");

        /// <summary>
        /// Texts for the data-file download; the byte count and the progress figure are added by
        /// the builders in Translations.Builders.
        /// </summary>
        public static string DownloadDataFiles => Translate("Download the data files", "Загрузить файлы данных", "Ներբեռնել տվյալների ֆայլերը");
        public static string YouHaveAllDataFiles => Translate("You have all the data files", "Все файлы данных уже есть", "Բոլոր տվյալների ֆայլերն արդեն կան");
    }
}
