/*
 * Shared string constants used as keys for temporary data, grouped by feature, so that the writer
 * and the reader of a value refer to the same constant.
 */
namespace SolroRen.Misc
{
    public class TempDictionaryKeys
    {
        /// <summary>
        /// Each value must stay distinct from every other, or two features would read and overwrite
        /// the same entry.
        /// </summary>
        public const string MainBoardMoveSequence = "MainBoardMoveSequence";
        public const string MainBoardSignatureIndex = "MainBoardSignatureIndex";

        public const string IntegrityPageToReturn = "IntegrityPageToReturn";

        /// <summary>
        /// The stored string differs from the constant's name, as it also does for
        /// PlayerSearchResultsWhiteGames. Search by the constant, not by its text.
        /// </summary>
        public const string PlayWithEngineSetup = "PlayWithEnginePosition";

        #region Replay game information
        public const string ReplayGameStates = "ReplayGameStates";
        public const string ReplayGameMoveToBoardDbName = "ReplayGameMoveToBoardDbName";
        public const string ReplayGameLastPlayerName = "ReplayGameLastPlayerName";
        public const string ReplayGameSelectedGameIndex = "ReplayGameSelectedGameIndex";
        public const string ReplayGameInitialIndex = "ReplayGameInitialIndex";
        public const string ReplayGameHeader = "ReplayGameHeader";
        public const string ReplayGameLookingOnWhite = "ReplayGameLookingOnWhite";
        public const string ReplayGameReturnPage = "ReplayGameReturnPage";
        #endregion

        #region Player search
        public const string PlayerSearchResults = "PlayerSearchResults";
        public const string PlayerSearchResultsWhiteGames = "PlayerSearchResultsWhiteLooking";
        public const string SearchPlayerTask = "SearchPlayerTask";
        public const string PlayerSearchGameMask = "PlayerSearchGameMask";
        #endregion
        #region Position list
        public const string PositionList = "PositionList";
        public const string PositionListSelection = "PositionListSelection";
        public const string PositionListName = "PositionListName";
        #endregion
    }
}
