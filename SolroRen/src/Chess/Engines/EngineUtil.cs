using SolroRen.Chess.Internal.RulesCommons;
using System;

namespace SolroRen.Chess.Engines
{
	public class EngineUtil
	{
		public const int EVALUATION_SCORE_WINNINGBYMATE = 1000000;

		/// <summary>
		/// Returns false when the line has no pv, a multipv of 10 or more, an index at or above
		/// maxPV, no score, or a line of three characters or fewer.
		/// </summary>
		public static bool ParseMultiPVline(string text, int sideToMove, int maxPV, out int pv, out int evaluation, out string strLine, out string strEvaluation)
		{
			pv = evaluation = 0;
			strLine = strEvaluation = "";

			//actually we simulate here the simple UCI. So there is no variations and UCI is something like that:
			//info depth 25 seldepth 33 multipv 1 score cp 34 nodes 15731918 nps 532202 hashfull 968 tbhits 0 time 29561 pv d2d4 d7d5 c2c4 c7c6 b1c3 g8f6 g1f3 e7e6 e2e3 f8d6 f1d3 b8d7 e1g1 e8g8

			int i = text.IndexOf(" pv ");
			if (i == -1)
				return false;

			//multike pv, zawsze podstawowe to 1 i w ten sposob analizuje dalej
			pv = text.IndexOf(" multipv ");
			if (pv == -1)
				pv = 0;
			else
			{
				//zabezpieczenie przed cyfra wieksza niz 10, ze multipv czyli index koncowy podciagu bedzie miec wiecej niz 1 dlugosci
				if (text[pv + 10] != ' ')
					return false;

				// Only a single digit is read: "multipv 3" gives slot 2.
				pv = text[pv + 9] - '1';
			}
			if (pv >= maxPV)
				return false;

			//otrzymana z silnika ocena pozycji jako mate, czy cp
			//oraz pozycja w polu evaluation typu int
			strEvaluation = "";
			evaluation = text.IndexOf(" mate ");
			if (evaluation > -1)
			{
				//w zalznosci czy biale czy czarne
				strEvaluation = text.Substring(evaluation + 6);
				strEvaluation = strEvaluation.Substring(0, strEvaluation.IndexOf(' '));
				// The sign of the raw mate count sets the int score to plus or minus
				// EVALUATION_SCORE_WINNINGBYMATE, before the side flip; a mate of 0 counts as
				// winning.
				int mate = int.Parse(strEvaluation);

				//dodatnia mate dla silnika to oznacza plus nieskonczonosc
				if (mate > -1)
					evaluation = EVALUATION_SCORE_WINNINGBYMATE;
				else
					evaluation = -EVALUATION_SCORE_WINNINGBYMATE;

				//silnik widzi z perspektywy białych, a te widzimy od dolu, wiec odwracamy jezeli ruch mają czarne
				if (sideToMove == Constants.Black)//black_wtm
					mate = -mate;

				//budujemy skrócony zapis mata i przypisujemy do pola evaluation, do wyświetlania w oknie analizy czy w planszy engine
				if (mate > -1)
					strEvaluation = '#' + mate.ToString();
				else
					strEvaluation = "-#" + (-mate).ToString();
			}
			else
			{
				evaluation = text.IndexOf(" cp ");
				if (evaluation == -1)
					return false;
				strEvaluation = text.Substring(evaluation + 4);
				strEvaluation = strEvaluation.Substring(0, strEvaluation.IndexOf(' '));
				int cp = int.Parse(strEvaluation);
				// The int score keeps the engine sign; only the display string is flipped for
				// black to move.
				evaluation = cp;

				//silnik widzi z perspektywy białych, a te widzimy od dolu, wiec odwracamy jezeli ruch mają czarne
				if (sideToMove == Constants.Black)//black_wtm
					cp = -cp;

				strEvaluation = BuildCPEvaluationString(cp);
			}

			strLine = text.Substring(i + 4).TrimEnd();
			return strLine.Length > 3;
		}

		/// <summary>
		/// Formats centipawns as pawns with a sign and two decimals: 34 gives "+0.34", -105 gives
		/// "-1.05", 0 gives "+0.00".
		/// </summary>
		public static string BuildCPEvaluationString(int cp)
		{
			string evaluation = "";
			if (cp < 0)
				evaluation += '-';
			else
				evaluation += '+';
			cp = Math.Abs(cp);
			evaluation += (cp / 100).ToString() + '.';
			cp = cp % 100;
			if (cp == 0)
				evaluation += "00";
			else
			{
				if (cp < 10)
					evaluation += "0";

				evaluation += cp.ToString();
			}
			return evaluation;
		}
	}
}
