/*
 * A Xamarin.Forms page that ties its board and info views to a BookInfoViewModel. The constructor
 * gives the shading box the page's draw, init and release callbacks, then hands that box and the
 * shared completion source to the view model.
 */
using System.Threading.Tasks;
using SolroRen.Chess.Book;
using SolroRen.Chess.Database;
using SolroRen.Chess.Engines;
using SolroRen.Chess.Strategy;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Misc;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.ViewModels.Pages.BookInfo;
using AlienForms.Navigation.ShadingBox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlienForms.Pages.BookInfoPage
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BookInfo : ContentPage, IShadingSupport
	{
		private readonly BookInfoViewModel _viewModel;
		/// <summary>
		/// The shading box and the view model get this same source, so both see one initialization
		/// signal.
		/// </summary>
		private readonly TaskCompletionSource<bool> _initTask;

		public IShadingBox ShadingBox { get; }

		public BookInfo(IAppEnabling appEnabling, IBitTree book, IExtendedBookInfo ebi, ITempDictionary tempDictionary, IGameDatabases gameDatabases, IStrategyProvider strategyProvider, IThemeFactory<System.Drawing.Color> themeFactory, IEngineProvider engineProvider)
		{
			InitializeComponent();
			_initTask = new TaskCompletionSource<bool>();
			ShadingBox = new XamarinShadingBox(shadingBox, appEnabling, _initTask, AppearingDraw, InitSpecialControls, Free);
			// ShadingBox must exist before this call, because the view model takes it as an
			// argument.
			_viewModel = new BookInfoViewModel(ShadingBox, strategyProvider, tempDictionary, _initTask, infoView.PlansList, boardView, boardView, ebi, book, infoView, gameDatabases.MasterBase, themeFactory, engineProvider, appEnabling, SetBindingContext);
		}

		private Task InitSpecialControls()
		{
			return Task.CompletedTask;
		}

		private Task AppearingDraw()
		{
			// infoView gets the view model before the view model draws.
			infoView.Init(_viewModel);
			return _viewModel.AppearingDraw();
		}

		private void Free()
		{
			boardView.Free();
			infoView.Free();
		}

		protected override bool OnBackButtonPressed()
		{
			// The base handler is passed as a delegate, so the back action decides whether to call
			// it.
			return _viewModel.BackButtonAction.BackButtonPressed(base.OnBackButtonPressed);
		}

		private void SetBindingContext()
		{
			// The page gets its binding context only when the view model calls this method.
			base.BindingContext = _viewModel;
		}
	}
}
