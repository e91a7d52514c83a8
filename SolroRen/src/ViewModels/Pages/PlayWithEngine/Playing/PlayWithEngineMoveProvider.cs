/*
 * Asks the engine for a move in the current position within a fixed time and converts its UCI
 * answer into the rules' move index. IsThinking is true only while the request is running.
 */
using SolroRen.Chess.Engines;
using SolroRen.Chess.Internal;
using System.Threading.Tasks;

namespace SolroRen.ViewModels.Pages.PlayWithEngine.Playing
{
    internal class PlayWithEngineMoveProvider
    {
        /// <summary>
        /// Search time per engine move, in milliseconds: one second.
        /// </summary>
        private const int PLAYING_MILLIS = 1000;

        private readonly IEngine _engine;
        private readonly IRules _rules;

        public bool IsThinking { get; private set; }

        public PlayWithEngineMoveProvider(IEngine engine, IRules rules)
        {
            _engine = engine;
            _rules = rules;
        }

        public async Task<int> GetBestMove()
        {
            // The engine is given the rules' current position right before searching, so it sees
            // every move made so far.
            IsThinking = true;
            _engine.SetPosition(_rules);
            // GoTime returns a UCI code, which the rules map back to their own move index.
            // PlayMoveAsync treats -1 as no move.
            var goodMove = _rules.GetMoveIndexFromUciCode(await _engine.GoTime(PLAYING_MILLIS));
            IsThinking = false;
            return goodMove;
        }
    }
}
