using System.Collections.Generic;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.RulesCommons;
using SolroRen.Services;

namespace SolroRen.Chess.Moves
{
    /// <summary>
    /// A game's history with a cursor. State 0 is the position the rules held at construction;
    /// move i leads from state i to state i + 1. Selection is the ply the cursor stands on.
    /// </summary>
    public class MoveSequence
    {
        private readonly IRules _rules;
        private readonly IMoveTranslator _translator;
        private readonly IPreferences _preferences;
        private readonly List<int> _moves = new List<int>();
        private readonly List<string> _moveStrings = new List<string>();
        private readonly List<BoardState> _states = new List<BoardState>();

        public bool LookingOnWhite { get; }
        public int Selection { get; private set; }

        /// <summary>
        /// The translated strings of the moves; string i leads to ply i + 1.
        /// </summary>
        public IReadOnlyList<string> MoveStrings => _moveStrings;

        public MoveSequence(IRules rules, IMoveTranslator translator, IPreferences preferences, bool lookingOnWhite)
        {
            _rules = rules;
            _translator = translator;
            _preferences = preferences;
            LookingOnWhite = lookingOnWhite;
            _states.Add(new BoardState(rules));
        }

        /// <summary>
        /// moveIndex is the move's index in the position before it. Playing a move with the
        /// cursor before the end cuts off the later moves.
        /// </summary>
        public void PlayMove(int moveIndex, string san, BoardState after)
        {
            if (Selection < _moves.Count)
            {
                _moves.RemoveRange(Selection, _moves.Count - Selection);
                _moveStrings.RemoveRange(Selection, _moveStrings.Count - Selection);
                _states.RemoveRange(Selection + 1, _states.Count - Selection - 1);
            }

            _moves.Add(moveIndex);
            _moveStrings.Add(_translator.TranslateMove(san));
            _states.Add(after);
            Selection = _moves.Count;
        }

        public void Scroll(bool forward)
        {
            SetSelection(forward ? Selection + 1 : Selection - 1);
        }

        /// <summary>
        /// A ply outside 0..number of moves is ignored.
        /// </summary>
        public void SetSelection(int ply)
        {
            if (ply >= 0 && ply <= _moves.Count)
                Selection = ply;
        }

        /// <summary>
        /// Puts the selected state into the rules and enumerates its moves with their strings.
        /// </summary>
        public void UpdateBoardState(IRules rules)
        {
            rules.SetBoardState(_states[Selection]);
            rules.EnumerateMoves(Constants.EnumerateAlgebraicMoves);
        }

        public ChessPosition GetCurrentPosition()
        {
            return _states[Selection].Position;
        }

        /// <summary>
        /// Writes the selection and the move indices, the start position being the standard one.
        /// </summary>
        public void SaveMovesWithoutPosition(string prefsKey)
        {
            if (_preferences == null)
                return;

            var values = new List<int> { Selection };
            values.AddRange(_moves);
            _preferences.WriteString(prefsKey, string.Join(" ", values));
        }

        /// <summary>
        /// Replays what SaveMovesWithoutPosition wrote from the start position on the rules given
        /// at construction, which then hold the saved selection. False when nothing is saved.
        /// </summary>
        public bool LoadMovesWithoutPosition(string prefsKey)
        {
            var saved = _preferences?.ReadString(prefsKey, "");
            if (string.IsNullOrEmpty(saved))
                return false;

            var values = saved.Split(' ');
            _rules.NewGame(Constants.EnumerateAlgebraicMoves);
            _moves.Clear();
            _moveStrings.Clear();
            _states.Clear();
            _states.Add(new BoardState(_rules));
            Selection = 0;

            for (var i = 1; i < values.Length; i++)
            {
                if (!int.TryParse(values[i], out var move) || move < 0 || move >= _rules.NumMoves)
                    break;

                _rules.MakeMove(move, Constants.EnumerateAlgebraicMoves, out var san, out _);
                PlayMove(move, san, new BoardState(_rules));
            }

            SetSelection(int.TryParse(values[0], out var selection) ? selection : 0);
            UpdateBoardState(_rules);
            return true;
        }
    }
}
