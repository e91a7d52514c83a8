/*
 * Drives engine analysis from the button selection: selections 0 and 1 analyse five lines, 2 and 3
 * one line, and 4 stops analysis. The first AnalysePosition call only applies these settings and
 * starts; later calls clear the output and restart on the new position unless stopped.
 */
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using System;

namespace SolroRen.Chess.Engines
{
	public class EngineAnalysisActivator
	{
		public EngineAnalysisButtonLogic Logic { get; }
		readonly IRules _rules = new Rules();
		readonly IEngine _engine;
		readonly Action<int> _clearEngineOutput;
		bool _firstAnalysisCall = true;

		public EngineAnalysisActivator(IEngine engine,
			EngineAnalysisButtonLogic logic,
			Action<int> clearEngineOutput)
		{
			_engine = engine;
			Logic = logic;
			_clearEngineOutput = clearEngineOutput;
		}

		public void AnalysePosition(ChessPosition position)
		{
			if (!_engine.Initialized)
				return;

			_rules.SetPosition(position);

			if (_firstAnalysisCall)
			{
				_firstAnalysisCall = false;
				UpdateEnginePower();
			}
			else
			{
				_clearEngineOutput(-1);
				if (Logic.Selection == 4)
					return;

				Start();
			}
		}

		public void UpdateEnginePower()
		{
			_engine.Stop();
			int multi = 1;
			if (Logic.Selection < 2)
				multi = 5;
			if (Logic.Selection == 4)
				multi = 0;
			// Selection 4 yields 0, so the output is cleared with 0 lines, while the engine still
			// gets a MultiPV of 1.
			_engine.SetMultiPV(multi == 0 ? 1 : multi);

			_clearEngineOutput(multi);

			if (Logic.Selection == 4)
				return;

			Start();
		}

		public void StopAnalysis()
		{
			if (!_engine.Initialized)
				return;

			_engine.Stop();
		}

		void Start()
		{
			_engine.Stop();

			_engine.SetPosition(_rules);
			_engine.GoInfinite();
		}
	}
}
