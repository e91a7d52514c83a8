/*
 * Lists the turn states of a game against the engine: the engine should play, it is the hero's
 * turn, or the engine is thinking.
 */
namespace SolroRen.ViewModels.Pages.PlayWithEngine.Playing
{
    internal enum PlayWithEngineState
    {
        EngineShouldPlay, ItIsHeroTurn, EngineIsThinking
    }
}
