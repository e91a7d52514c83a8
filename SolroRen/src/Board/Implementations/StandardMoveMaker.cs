/*
 * Turns square clicks into played moves. Each click asks the rules for the moves interacting with
 * that square. No move clears the selection, and exactly one move is played at once. With several
 * moves, a click either selects a source square or completes a move from the selected square. When
 * nothing is selected, the engine picks among the candidates within a short time budget. A played
 * move is recorded in the move sequence when one was given, then the piecesChanged callback runs.
 * SelectedSquare is the state carried from one click to the next.
 */
using SolroRen.Chess.Engines;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.RulesCommons;
using SolroRen.Chess.Moves;
using SolroRen.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SolroRen.Board.Implementations
{
    class StandardMoveMaker : IBoardInput
    {
        /// <summary>
        /// Time budget handed to the engine for each SendCandidates call.
        /// </summary>
        const int HEUMAS_MILLIS = 200;

        /// <summary>
        /// -1 means no square is selected, and every change is reported through _selectionChanged.
        /// </summary>
        public int SelectedSquare { get; private set; } = -1;
        readonly Func<Task<int>> _selectPromotionPiece;
        readonly IRules _rules;
        private readonly Func<Task> _piecesChanged;
        readonly IEngine _heumasEngine;
        readonly IAppEnabling _appEnabling;
        readonly MoveSequence _moveSequence;
        readonly List<int> _tmpAvailableMoves;
        readonly List<string> _tmpHeumasCandidates;
        readonly Action<int> _selectionChanged;

        public StandardMoveMaker(
            IRules rules, Func<Task<int>> selectPromotionPiece, Func<Task> piecesChanged,
            MoveSequence moveSequence, IEngine heumasEngine, IAppEnabling appEnabling,
            Action<int> selectionChangedAction)
        {
            _selectionChanged = selectionChangedAction;
            _appEnabling = appEnabling;
            _heumasEngine = heumasEngine;
            // Configured once here, before any SetPosition or SendCandidates call below.
            _heumasEngine.SetPlayingTranslator();

            _moveSequence = moveSequence;
            _rules = rules;
            _selectPromotionPiece = selectPromotionPiece;
            _piecesChanged = piecesChanged;

            // Scratch lists reused across clicks so a click doesn't allocate new ones.
            _tmpAvailableMoves = new List<int>();
            _tmpHeumasCandidates = new List<string>();
        }

        public void RemoveSquareSelection()
        {
            // Returning early avoids a selection-changed notification when nothing was selected.
            if (SelectedSquare == -1)
            {
                return;
            }

            SelectedSquare = -1;
            TryChangeSelection(SelectedSquare);
        }

        private void TryChangeSelection(int selection)
        {
            if(_selectionChanged != null)
            {
                _selectionChanged(selection);
            }
        }

        public async Task<object> SquareClick(int squareIndex)
        {
            // Fills _tmpAvailableMoves with the moves interacting on the square, and the returned
            // flag decides below whether the click acts as a source square.
            var startsOnSquare = _rules.GetMovesInteractingOnSquare(squareIndex, _tmpAvailableMoves);

            if (_tmpAvailableMoves.Count == 0)
            {
                RemoveSquareSelection();
            }
            else if (_tmpAvailableMoves.Count == 1)
            {
                // The single move is played directly when nothing is selected or the click is on
                // its source square. Otherwise the selected square and the clicked square go
                // through MakeMove, which clears the selection even if it plays nothing.
                if (SelectedSquare == -1 || startsOnSquare)
                {
                    string s;
                    int imove;
                    _rules.MakeMove(_tmpAvailableMoves[0], Constants.EnumerateAlgebraicMoves, out s, out imove);

                    if (_moveSequence != null)
                    {
                        // The BoardState is built after MakeMove, so it records the position after
                        // the move.
                        _moveSequence.PlayMove(imove, s, new BoardState(_rules));
                    }

                    await _piecesChanged();
                    RemoveSquareSelection();
                }
                else
                {
                    await MakeMove(squareIndex);
                }
                
            }
            else if (startsOnSquare)
            {
                // Clicking the selected square a second time turns the selection off.
                if (SelectedSquare != squareIndex)
                {
                    SelectedSquare = squareIndex;
                    TryChangeSelection(SelectedSquare);
                }
                else
                {
                    RemoveSquareSelection();
                }
            }
            else if (SelectedSquare > -1)
            {
                // Several moves reach this square and a source is selected, so this click is
                // treated as the target.
                await MakeMove(squareIndex);
            }
            else
            {
                // Heumas task

                if (!_heumasEngine.Initialized)
                {
                    // The fallback below needs a ready engine, and without one the click does
                    // nothing.
                    return null;
                }

                // Candidates are the interacting moves as UCI strings, so the engine may only pick
                // among moves that reach the clicked square.
                _tmpHeumasCandidates.Clear();

                for(var i = 0; i < _tmpAvailableMoves.Count; i++)
                {
                    _tmpHeumasCandidates.Add(_rules.GetMoveStringUCI(_tmpAvailableMoves[i]));
                }

                // Input is disabled while the engine thinks, and both paths below enable it again.
                _appEnabling.SetEnabled(false);

                // The engine gets the current position before it is asked to choose.
                _heumasEngine.SetPosition(_rules);
                var moveString = await _heumasEngine.SendCandidates(_tmpHeumasCandidates, HEUMAS_MILLIS);

                var move = _rules.GetMoveIndexFromUciCode(moveString);

                // An empty or unknown answer plays nothing.
                if (move == -1)
                {
                    _appEnabling.SetEnabled(true);
                    return null;
                }

                _rules.MakeMove(move, Constants.EnumerateAlgebraicMoves, out string smove, out int imove);

                if (_moveSequence != null)
                {
                    _moveSequence.PlayMove(imove, smove, new BoardState(_rules));
                }

                await _piecesChanged();
                _appEnabling.SetEnabled(true);
            }

            return null;
        }

        /// <summary>
        /// MoveRequest returns 1 when the move was played and 2 when a promotion piece is needed.
        /// Any other result plays nothing. The selection is cleared afterwards in every case.
        /// </summary>
        private async Task MakeMove(int squareIndex)
        {
            // The first attempt passes -1 as the promotion piece, which lets the rules report that
            // a promotion choice is needed.
            var request = _rules.MoveRequest(SelectedSquare, squareIndex, -1, Constants.EnumerateAlgebraicMoves, out string smove, out int imove);

            if (request == 2)
            {
                var promotionPiece = await _selectPromotionPiece();
                // A choice of zero or less leaves request at 2, so nothing is played.
                if (promotionPiece > 0)
                {
                    request = _rules.MoveRequest(SelectedSquare, squareIndex, promotionPiece, Constants.EnumerateAlgebraicMoves, out smove, out imove);
                }
            }

            if (request == 1)
            {
                if (_moveSequence != null)
                {
                    _moveSequence.PlayMove(imove, smove, new BoardState(_rules));
                }

                await _piecesChanged();
            }

            RemoveSquareSelection();
        }
    }
}
