/*
 * Shows a player's games after a search: it waits for a search task passed in through the temp
 * dictionary, then has the view model draw its background and completes a signal shared with the
 * shading box. The shading box gets callbacks for the appearing draw, for background setup of the
 * board and game list, and for releasing resources. Back presses and game clicks go to the view
 * model.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AlienForms.Graphics.Resolution;
using AlienForms.Graphics.Themes;
using AlienForms.Navigation.ShadingBox;
using SolroRen.Services;
using SolroRen.ViewModels.Pages.SearchPlayer;
using SolroRen.Misc;
using SolroRen.Graphics.Colors.Themes.Factories;
using System.Drawing;
using SolroRen.Chess.Database;
using SolroRen.Chess.Book;
using SolroRen.Navigation;

namespace AlienForms.Pages.PlayerSearchResults
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PlayerGamesPage : ContentPage, IShadingSupport
	{
		private readonly SearchPlayerViewModel _viewModel;
		public IShadingBox ShadingBox { get; }

		readonly Task _searchTask;
		/// <summary>
		/// Shared with the shading box. It is completed with true after the search and background
		/// draw finish, or faulted with the search's exception.
		/// </summary>
		readonly TaskCompletionSource<bool> _initCompleted;

		public PlayerGamesPage(IAppEnabling appEnabling,
							   ITempDictionary tempDictionary,
							   IThemeFactory<System.Drawing.Color> themeFactory,
							   IGameDatabases gameDatabases,
							   IBitTree book,
							   IPreferences preferences) {
			InitializeComponent();
			_initCompleted = new TaskCompletionSource<bool>();
			_searchTask = tempDictionary.GetTempData("SearchPlayerTask", null, false) as Task;

			ShadingBox =
				new XamarinShadingBox(shadingBox,
									  appEnabling,
									  _initCompleted,
									  AppearingDrawAsync,
									  InitSpecialControlsAsync,
									  Free);
			_viewModel = new SearchPlayerViewModel(ShadingBox,
												   appEnabling,
												   tempDictionary,
												   boardView,
												   themeFactory,
												   gameDatabases,
												   lvGames,
												   book,
												   boardView,
												   preferences);
			BindingContext = _viewModel;

			// Runs on the thread pool so the constructor returns without waiting for the search.
			Task.Run(async () =>
			{
				// The search task is handed over through the temp dictionary; if it was not stored
				// there, or it failed, the init signal carries the exception.
				try
				{
					await _searchTask;

					// Runs before SetResult, so anything awaiting the signal sees the background
					// already drawn.
					_viewModel.MakeBackgroundDraw();
					_initCompleted.SetResult(true);
				}
				catch (System.Exception e)
				{
					_initCompleted.SetException(e);
				}
			});
		}


		Task InitSpecialControlsAsync() {
			// Both setups start before either is awaited, so they run side by side. The combined
			// task faults if either one fails.
			return Task.Run(() => {
				Task boardInitTask =
					boardView.BackgroundInitializationAsync();

				Task listViewInitTask =
					lvGames.BackgroundInitializationAsync();

				return Task.WhenAll(boardInitTask, listViewInitTask);
			});
		}

		Task AppearingDrawAsync() {
			return _viewModel.AppearingDrawAsync();
		}

		protected override void OnAppearing() {
			base.OnAppearing();

			_viewModel.OnAppeared();
		}

		void Free() {
			_viewModel.Free();
			boardView.Free();
		}

		protected override bool OnBackButtonPressed() {
			// The base handler is passed as a delegate, and the view model decides whether to call
			// it.
			return _viewModel.BackButtonAction.BackButtonPressed(base.OnBackButtonPressed);
		}

		void OnGameClick(int index) {
			_viewModel.SelectGameIndex(index);
		}
	}
}
