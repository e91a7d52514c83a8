/*
 * Turns a UCI move line into localized algebraic notation by replaying it on a private Rules
 * instance. Each position's enumerated move data is cached by signature, up to 1000 entries, so a
 * repeated position skips move generation and loads the stored arrays back into the rules.
 * Translation stops at the first move not found in the reached position, or after maxLength moves.
 */
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Chess.Internal.RulesCommons;
using SolroRen.Chess.Moves;
using SolroRen.Misc.Speed;
using SolroRen.Misc.Speed.Implementations;
using System;
using System.Linq;
using System.Text;

namespace SolroRen.Chess.Engines.Implementations.UciLineTranslation
{
	class TranslationCacheData : IFastPositionDescription, IFastPositionEnumeration, IFastPositionPieceIDs
	{
		public int[] Board { get; }
		public int SideToMove { get; }
		public int Enpassant { get; }
		public int Castling { get; }
		public int[] MoveArray { get; }
		public string[] MoveStringArray { get; }
		public int[] PieceIDs { get; }

		/// <summary>
		/// Snapshot of the rules after EnumerateMoves, including the move and move string arrays,
		/// so InitRules can restore the same state.
		/// </summary>
		public TranslationCacheData(IRules rules)
		{
			this.Board = rules.GetChessBoard();
			this.SideToMove = rules.SideToMove;
			this.Enpassant = rules.Enpassant;
			this.Castling = rules.Castling;
			this.MoveArray = rules.GetMoveArray();
			this.MoveStringArray = rules.GetMoveStringArray();
			this.PieceIDs = rules.GetPieceIDArray();
		}

		public void InitRules(IRules rules)
		{
			rules.SetFastPositionDescription(this);
			rules.SetFastPositionEnumeration(this);
			rules.SetFastPositionPieceIDs(this);
		}
	}

	class UciLineTranslator : ILineTranslator
	{
		readonly ICache<ulong, TranslationCacheData> _translationCache;
		readonly IMoveTranslator _moveTranslator;
		readonly int _maxLength;
		readonly IRules _rules;

		public UciLineTranslator(IMoveTranslator moveTranslator, int maxLength)
		{
			_moveTranslator = moveTranslator;
			_maxLength = maxLength;
			_rules = new Rules();
			_translationCache = new SimpleCache<ulong, TranslationCacheData>(1000);
		}

		public string Translate(ChessPosition position, string line)
		{
			if (string.IsNullOrWhiteSpace(line))
				return null;

			string[] uciMoves;
			// A leading '#' marks a single move taken as is; otherwise a line with fewer than two
			// moves yields null.
			if (line[0] == '#')
			{
				uciMoves = new string[] { line.Substring(1) };
			}
			else
			{
				uciMoves = line.Trim().Split(' ');
				if (uciMoves.Length < 2)
					return null;
			}

			int lineLength = uciMoves.Length;
			if (lineLength > _maxLength)
				lineLength = _maxLength;

			_rules.SetPosition(position);

			StringBuilder strOut = new StringBuilder();
			for (int i = 0; i < lineLength; i++)
			{
				ulong signature = _rules.GetSignature();

				TranslationCacheData data = _translationCache.GetValue(signature);
				if (data == null)
				{
					_rules.EnumerateMoves(Constants.EnumerateAlgebraicMoves);
					_translationCache.AddKeyPair(signature, new TranslationCacheData(_rules));
				}
				else
					data.InitRules(_rules);

				// A negative index means the UCI move is not among the enumerated moves, and the
				// text translated so far is returned.
				int idx = _rules.GetMoveIndexFromUciCode(uciMoves[i]);
				if (idx < 0)
					break;

				strOut.Append(_moveTranslator.TranslateMove(_rules.GetMoveString(idx)));

				// The last move is not played, since nothing after it needs translating.
				if (i < lineLength - 1)
				{
					strOut.Append(' ');
					_rules.MakeMove(idx, Constants.DoNotEnumerateAlgebraicMoves);
				}
			}

			return strOut.ToString();
		}
	}
}
