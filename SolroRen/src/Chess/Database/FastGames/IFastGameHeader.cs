namespace SolroRen.Chess.Database.FastGames
{
    /// <summary>
    /// This interface descibes a game header
    /// </summary>
    public interface IFastGameHeader
    {
        /// <summary>
        /// Name of the white player
        /// </summary>
        string White { get; }

        /// <summary>
        /// Name of the black player
        /// </summary>
        string Black { get; }

        /// <summary>
        /// ELO of the white player
        /// </summary>
        int WhiteElo { get; }

        /// <summary>
        /// ELO of the black player
        /// </summary>
        int BlackElo { get; }

        /// <summary>
        /// Date of the game
        /// </summary>
        int Date { get; }

        /// <summary>
        /// Result of the game
        /// </summary>
        int Result { get; }

        /// <summary>
        /// Type of the game
        /// </summary>
        int GameType { get; }

        /// <summary>
        /// The game type string
        /// </summary>
        string GameString { get; }

        /// <summary>
        /// The string of the result
        /// </summary>
        string ResultString { get; }

        /// <summary>
        /// The string of the date
        /// </summary>
        string DateString { get; }

        /// <summary>
        /// The player's description (complete row)
        /// </summary>
        string PlayerDescription { get; }
    }
}
