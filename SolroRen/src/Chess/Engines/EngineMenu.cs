/*
 * Builds the engine selection menu afresh each time Menu is read: it refreshes the provider, lists
 * each installed engine with the desired one highlighted, and binds each item to its index.
 * Picking an item makes that index the desired engine. With no engines installed, the menu instead
 * offers one entry that switches to the engine install page.
 */
using SolroRen.Chess.Engines;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Glyphs;
using SolroRen.Localization.Texts;
using SolroRen.Navigation;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Menu;
using SolroRen.UserInterface.Menu.Implementations;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;

namespace SolroRen.Chess.Engines
{
	class EngineMenu : IDynamicMenu
	{
		readonly IEngineProvider _engineProvider;
		readonly IThemeFactory<Color> _themeFactory;

		/// <summary>
		/// Evaluated on every access, so the list reflects engines installed since the last read.
		/// </summary>
		public IMenu Menu => GetMenu();

		public EngineMenu(IEngineProvider engineProvider, IThemeFactory<Color> themeFactory)
		{
			_engineProvider = engineProvider;
			_themeFactory = themeFactory;
		}

		IMenu GetMenu()
		{
			_engineProvider.Refresh();

			List<IInstalledEngine> installedEngines = _engineProvider.AvailableEngines;
			string desiredEngineName = _engineProvider.DesiredEngineName;

			List<IMenuItem> list = new List<IMenuItem>();
			for (int i = 0; i < installedEngines.Count; i++)
			{
				IInstalledEngine engine = installedEngines[i];
				// Matching is by name, so any engine whose name equals the desired name is shown
				// as selected.
				Color color = engine.Name == desiredEngineName ? _themeFactory.ThemeProvider.WallTheme.Selected : _themeFactory.ThemeProvider.WallTheme.Unselected;
				// The index bound here is the engine's position in AvailableEngines as read during
				// this build.
				list.Add(new MenuItem(engine.Name, "", GlyphFigure.Cat, color, MenuItemCategory.Misc, new SimpleCommanderForIndexSelection(SetDesiredEngineAsync, i)));
			}

			string title;
			if (installedEngines.Count > 0)
			{
				title = CommonTexts.EngineMenuSelectEngineToUse;
			}
			else
			{
				title = CommonTexts.EngineMenuNoEngineInstalled;
				list.Add(new MenuItem(CommonTexts.EngineMenuInstallEngine, "", GlyphFigure.Cat, _themeFactory.ThemeProvider.WallTheme.Action, MenuItemCategory.Board, new SimpleCommanderForPageSwitch(TargetPage.EngineInstall)));
			}

			return new DefaultMenu(title, list);
		}

		Task SetDesiredEngineAsync(int index, ICommanderDictionary commanderDictionary)
		{
			// Completes synchronously, and the Task return fits the commander's callback shape.
			_engineProvider.SetNewDesiredEngine(index);
			return Task.CompletedTask;
		}
	}
}
