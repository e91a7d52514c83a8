/*
 * Decides whether the engine should move now and, if so, runs the move on a worker thread with the
 * app disabled. The processor creates it and calls GetTask after a new game and after each move it
 * plays. The move itself is applied through the playMoveAsync callback.
 */
using SolroRen.Chess.Internal;
using SolroRen.Services;
using System;
using System.Threading.Tasks;

namespace SolroRen.ViewModels.Pages.PlayWithEngine.Playing.Actions
{
    internal class PlayWithEngineActionPlayIfExpected
    {
        private readonly IAppEnabling _appEnabling;
        private readonly IRules _rules;
        private readonly PlayWithEngineSetup _setup;
        private readonly PlayWithEngineMoveProvider _moveProvider;
        private readonly Func<int, Task> _playMoveAsync;

        public PlayWithEngineActionPlayIfExpected(
        IAppEnabling appEnabling,
        IRules rules,
        PlayWithEngineSetup setup,
        PlayWithEngineMoveProvider moveProvider,
        Func<int, Task> playMoveAsync
        )
        {
            _appEnabling = appEnabling;
            _rules = rules;
            _setup = setup;
            _moveProvider = moveProvider;
            _playMoveAsync = playMoveAsync;
        }

        public Task GetTask()
        {
            // The user plays the side they look from. For example, LookingOnWhite true with White
            // to move means it is the user's turn, so nothing runs.
            if (_rules.WhiteToMove == _setup.LookingOnWhite)
            {
                return Task.CompletedTask;
            }

            // When NumMoves is zero, the engine is not asked for a move and a completed task is
            // returned.
            if (_rules.NumMoves < 1)
            {
                return Task.CompletedTask;
            }

            // The app stays disabled across both the engine search and applying its move, and is
            // re-enabled only after both finish.
            return Task.Run(async () =>
            {
                _appEnabling.SetEnabled(false);
                await _playMoveAsync(await _moveProvider.GetBestMove());
                _appEnabling.SetEnabled(true);
            });
        }
    }
}
