/*
 * Hosts a position list screen by building a view model over the board control and a shading box,
 * binding it, and passing page lifecycle events to it. The shading box gets callbacks for drawing
 * on appear and for background board setup, plus a signal completed once construction finishes.
 */
using SolroRen.Navigation;
using SolroRen.Chess.Engines;
using SolroRen.Misc;
using SolroRen.Services;
using SolroRen.ViewModels.Pages.PositionList;
using SolroRen.Graphics.Colors.Themes.Factories;
using System.Drawing;
using AlienForms.Graphics.Themes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using AlienForms.Navigation.ShadingBox;
using System;

namespace AlienForms.Pages.PositionList
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PositionListPage : ContentPage, IShadingSupport
	{
		private readonly PositionListViewModel _viewModel;
		public PositionListPage(IAppEnabling appEnabling, IEngineProvider engineProvider, ITempDictionary tempDictionary,
			IThemeFactory<System.Drawing.Color> themeFactory)
		{
			InitializeComponent();

			// init model
			TaskCompletionSource<bool> initSignal = new TaskCompletionSource<bool>();

			ShadingBox = new XamarinShadingBox(shadingBox, appEnabling, initSignal, AppearingDrawAsync,
				InitSpecialControlsAsync, Free);

			_viewModel = new PositionListViewModel(ShadingBox, appEnabling, boardView, boardView, engineProvider, themeFactory,
				tempDictionary);

			nameView.Text = _viewModel.Name;
			BindingContext = _viewModel;

			// The signal is completed only after the view model exists and is bound, so anything
			// gated on it sees a constructed page.
			initSignal.SetResult(true);
		}

		public IShadingBox ShadingBox { get; }

		Task InitSpecialControlsAsync() => boardView.BackgroundInitializationAsync();

		async Task AppearingDrawAsync() => await _viewModel.AppearingDrawAsync();

		/// <summary>
		/// Also fires when the constructor assigns BindingContext, so _viewModel must be set before
		/// that assignment.
		/// </summary>
		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			_viewModel.MakeFirstDraw();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			_viewModel.OnAppeared();
		}

		/// <summary>
		/// The view model chooses the outcome and receives the base handler as a fallback delegate.
		/// </summary>
		protected override bool OnBackButtonPressed() =>
			_viewModel.BackButtonAction.BackButtonPressed(() => base.OnBackButtonPressed());

		void Free()
		{
		}
	}
}
