/*
 * Drives the engine's side of the game. It shares the rules object with the view model, owns the
 * move provider and the play-if-expected action, and applies engine moves to both the rules and
 * the move sequence. InitializeBoard must be called before PlayMoveAsync so that a move sequence
 * is set. After each applied move, it calls the present callback and then checks the turn again.
 */
using SolroRen.Chess.Engines;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.RulesCommons;
using SolroRen.Chess.Moves;
using SolroRen.Services;
using SolroRen.ViewModels.Pages.PlayWithEngine.Playing.Actions;
using System;
using System.Threading.Tasks;

namespace SolroRen.ViewModels.Pages.PlayWithEngine.Playing
{
    internal class PlayWithEngineProcessor
    {
        private MoveSequence _moveSequence;
        private readonly PlayWithEngineSetup _setup;
        private readonly IRules _rules;
        private readonly Func<Task> _presentAsync;
        private readonly PlayWithEngineActionPlayIfExpected _playIfExpected;

        public PlayWithEngineMoveProvider MoveProvider { get; }

        public PlayWithEngineProcessor(
        IAppEnabling appEnabling,
        IRules rules,
        PlayWithEngineSetup setup,
        IEngine engine,
        Func<Task> presentAsync
        )
        {
            _presentAsync = presentAsync;
            _setup = setup;
            _rules = rules;
            MoveProvider = new PlayWithEngineMoveProvider(engine, rules);
            _playIfExpected = new PlayWithEngineActionPlayIfExpected(appEnabling, rules, setup, MoveProvider, PlayMoveAsync);
        }

        /// <summary>
        /// Returns a completed task on the user's turn. Otherwise it starts the engine move.
        /// </summary>
        public Task PlayIfExpected()
        {
            return _playIfExpected.GetTask();
        }

        /// <summary>
        /// Keeps the new move sequence for later PlayMoveAsync calls and resets the rules to the
        /// setup position.
        /// </summary>
        public void InitializeBoard(MoveSequence moveSequence)
        {
            _moveSequence = moveSequence;
            NewGame();
        }

        private void NewGame()
        {
            _rules.SetPosition(_setup.Position);
            _rules.EnumerateMoves(Constants.EnumerateAlgebraicMoves);
        }

        /// <summary>
        /// Makes the move on the rules, obtaining its SAN text, records it in the sequence together
        /// with the resulting board state, then presents it.
        /// </summary>
        public async Task PlayMoveAsync(int moveIndex)
        {
            // -1 means no move was found, so the position and sequence are left unchanged.
            if (moveIndex == -1)
            {
                return;
            }

            _rules.MakeMove(moveIndex, Constants.EnumerateAlgebraicMoves, out var san, out _);
            _moveSequence.PlayMove(moveIndex, san, new BoardState(_rules));
            await _presentAsync();
            // After the engine moves it is normally the user's turn, so this check returns at
            // once.
            await _playIfExpected.GetTask();
        }

        /// <summary>
        /// Like InitializeBoard but keeps the current sequence. It also presents the position and
        /// lets the engine open if it is to move.
        /// </summary>
        public async Task NewGameAsync()
        {
            NewGame();
            await _presentAsync();
            await _playIfExpected.GetTask();
        }
    }
}
