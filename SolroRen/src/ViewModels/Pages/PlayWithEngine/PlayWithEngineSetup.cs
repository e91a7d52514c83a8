/*
 * Immutable settings for a game against the engine. They hold the start position, the side the
 * user views from, and the page to return to. PlayWithEngineViewModel reads them from the temp
 * dictionary.
 */
using SolroRen.Chess.Internal;
using SolroRen.Navigation;

namespace SolroRen.ViewModels.Pages.PlayWithEngine
{
    internal class PlayWithEngineSetup
    {
        public ChessPosition Position { get; }

        public bool LookingOnWhite { get; }

        public TargetPage PageToReturn { get; }

        public PlayWithEngineSetup(
        ChessPosition position,
        bool lookingOnWhite,
        TargetPage pageToReturn
        )
        {
            Position = position;
            LookingOnWhite = lookingOnWhite;
            PageToReturn = pageToReturn;
        }
    }
}
