/*
 * Parses MultiPV info lines into per-line slots and translates their moves on a background task,
 * publishing results through the sync array service. Raw lines are stored in _lines under a lock,
 * and the first caller that finds _isBusy clear starts a worker that drains the slots. A change of
 * position first blanks all published items.
 */
using SolroRen.Chess.Engines.Implementations.UciLineTranslation;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Moves.Implementations;
using SolroRen.Misc.Speed;
using System.Threading.Tasks;

namespace SolroRen.Chess.Engines
{
	public class DefaultUCITranslator : IEngineTranslator
	{
		readonly ISyncArrayService<DefaultEngineAnalysisInfo> _syncArrayService;
		readonly DefaultEngineAnalysisInfo[] _lines;
		readonly int _maxLines;
		volatile bool _isBusy;
		readonly ILineTranslator _lineTranslator;
		ChessPosition _lastTranslatedPosition;

		public DefaultUCITranslator(string RNBQK, ISyncArrayService<DefaultEngineAnalysisInfo> syncArrayService, int maxLines, int maxLineLength)
		{
			_syncArrayService = syncArrayService;
			_syncArrayService.SetItemsCount(maxLines);
			_lines = new DefaultEngineAnalysisInfo[maxLines];
			_maxLines = maxLines;
			_lineTranslator = new UciLineTranslator(new AlgebraicLanguageTranslator(RNBQK), maxLineLength);
		}

		public void Translate(ChessPosition position, string engineData)
		{
			// When the position differs from the last one, every published slot is set to null so
			// lines from the old position stop showing.
			if (!ChessPosition.SamePositions(position, _lastTranslatedPosition))
			{
				_lastTranslatedPosition = position;
				for (int i = 0; i < _maxLines; i++)
					_syncArrayService.SetItem(i, null);
			}

			int pv;
			int evaluation;
			string strLine;
			string strEvaluation;
			if (!EngineUtil.ParseMultiPVline(engineData, position.sideToMove, _maxLines, out pv, out evaluation, out strLine, out strEvaluation))
				return;

			bool isBusyChanged = false;
			lock (_lines)
			{
				_lines[pv] = new DefaultEngineAnalysisInfo(position, evaluation, strLine, strEvaluation, null);
				// Callers that find a worker already running only leave their line in the slot for
				// it to pick up.
				if (_isBusy)
					return;

				_isBusy = true;
				isBusyChanged = true;
			}

			if (isBusyChanged)
			{
				_ = Task.Run(() =>
				{
					for (int i = 0; i < _maxLines; i++)
					{
						DefaultEngineAnalysisInfo refLine;
						lock (_lines)
							refLine = _lines[i];

						if (refLine == null)
							continue;

						strLine = refLine.UciLine;
						// A mate-in-one line under six characters, such as "e7e8q", gets a '#'
						// prefix, which makes UciLineTranslator treat the whole text as one move.
						if (strLine != null && strLine.Length < 6 && (refLine.EvaluationString == "#1" || refLine.EvaluationString == "-#1"))
						{
							strLine = '#' + strLine;
						}

						string sTranslation = _lineTranslator.Translate(refLine.Position, strLine);
						if (sTranslation != null)
						{
							_syncArrayService.SetItem(i, new DefaultEngineAnalysisInfo(refLine.Position, refLine.EvaluationInt, refLine.UciLine, refLine.EvaluationString, sTranslation));
						}

						lock (_lines)
						{
							// The slot is cleared only if no newer line replaced it during
							// translation, so fresher data is kept.
							if (_lines[i] == refLine)
								_lines[i] = null;
						}
					}
					_isBusy = false;
				});
			}
		}
	}
}
