/*
 * Plain holder for a move, answer text, evaluation and move index.
 */
using SolroRen.Chess.Internal;

namespace SolroRen.Chess.Engines
{
	public class Answer
	{
		public string strMove;
		public string strAnswer;
		public string strEvaluation;
		public int evaluation;
		public int moveIndex;
		public Answer()
		{
		}
	}
}
