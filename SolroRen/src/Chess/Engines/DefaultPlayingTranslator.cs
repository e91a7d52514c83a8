/*
 * Extracts the move that follows "bestmove " in engine output and hands it to the callback; output
 * without that token is ignored.
 */
using SolroRen.Chess.Internal;
using System;

namespace SolroRen.Chess.Engines
{
	public class DefaultPlayingTranslator : IEngineTranslator
	{
		readonly Action<string> _callback;

		public DefaultPlayingTranslator(Action<string> callback)
		{
			_callback = callback;
		}

		public void Translate(ChessPosition position, string engineData)
		{
			//very simpleUCI ok, because there is no variation here
			int i = engineData.IndexOf("bestmove ");
			if (i == -1)
				return;

			// 9 is the length of "bestmove ", and the move ends at the next space or at the end of
			// the text.
			string s = engineData.Substring(i + 9);
			i = s.IndexOf(" ");
			if (i == -1)
				i = s.Length;

			s = s.Substring(0, i);
			_callback(s);
		}
	}
}
