/*
 * Immutable record of one engine analysis line: the analysed position, the raw UCI move line, its
 * translation, and the evaluation as text and integer, set once by the constructor.
 */
using SolroRen.Chess.Internal;

namespace SolroRen.Chess.Engines
{
	public class DefaultEngineAnalysisInfo
	{
		public ChessPosition Position { get; }
		public string UciLine { get; }
		public string TranslatedLine { get; }
		public string EvaluationString { get; }
		public int EvaluationInt { get; }

		public DefaultEngineAnalysisInfo(ChessPosition position, int iEval, string uciLine, string sEval, string translatedLine)
		{
			Position = position;
			UciLine = uciLine;
			TranslatedLine = translatedLine;
			EvaluationString = sEval;
			EvaluationInt = iEval;
		}
	}
}
