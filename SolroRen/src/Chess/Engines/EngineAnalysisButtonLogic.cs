/*
 * Tracks which of five analysis modes a button shows and stores the choice per page in
 * preferences. Without an initialized engine the selection stays on the last entry, the stop
 * glyph, and Cycle refuses to change it; otherwise it starts from the stored value, defaulting to
 * 0.
 */
using SolroRen.Graphics.Glyphs;
using SolroRen.Services;
using System.Collections.Generic;

namespace SolroRen.Chess.Engines
{
	public class EngineAnalysisButtonLogic
	{
		const string PREFERENCES_PREFIX = "EABC_neeUEELl_";

		readonly IPreferences _preferences;
		readonly IEngine _engine;

		public int Selection { get; private set; }
		readonly string _preferencesKey;

		readonly List<GlyphButtonDefinition> _descriptions = new List<GlyphButtonDefinition>()
		{
			new GlyphButtonDefinition(GlyphFigure.EngineLow, AwesomeStyles.EngineLow),
			new GlyphButtonDefinition(GlyphFigure.EngineHigh, AwesomeStyles.EngineHigh),
			new GlyphButtonDefinition(GlyphFigure.EngineLow, AwesomeStyles.EngineLow),
			new GlyphButtonDefinition(GlyphFigure.EngineHigh, AwesomeStyles.EngineHigh),
			new GlyphButtonDefinition(GlyphFigure.EngineStop, AwesomeStyles.EngineStop)
		};

		public GlyphButtonDefinition SelectedGlyph => _descriptions[Selection];

		public EngineAnalysisButtonLogic(IPreferences preferences, IEngine engine, string pageName)
		{
			_preferences = preferences;
			_preferencesKey = PREFERENCES_PREFIX + pageName;
			_engine = engine;

			Selection = _descriptions.Count - 1;

			if (_engine.Initialized)
				Selection = _preferences.ReadInt(_preferencesKey, 0);
		}

		public bool Cycle()
		{
			if (!_engine.Initialized)
				return false;

			// Wraps around, so from 4 the next selection is 0, and each step is saved under the
			// page-specific key.
			Selection = (Selection + 1) % _descriptions.Count;
			_preferences.WriteInt(_preferencesKey, Selection);
			return true;
		}
	}
}
