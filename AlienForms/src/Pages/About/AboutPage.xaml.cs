/*
 * Builds the About page from a shading box wired to the page's callbacks, a go-back button placed
 * in row 2 of the main grid, a view model whose back action uses that button's commander, and an
 * author view. The init task completes only at the end of the constructor, so the shading box's
 * LoadCompletedAsync cannot finish before every control is added.
 */
using System.Threading.Tasks;
using SolroRen.Localization.Texts;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.UserInterface.Commands;
using SolroRen.ViewModels.Pages.About;
using AlienForms.CustomControls.Author;
using AlienForms.CustomControls.Buttons;
using AlienForms.Graphics.Resolution;
using AlienForms.Navigation.ShadingBox;
using AlienForms.Pages.Util;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace AlienForms.Pages.About
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage, IShadingSupport
    {
        readonly TaskCompletionSource<bool> _initTask;
        readonly AboutViewModel _viewModel;
        readonly AuthorView _authorView;

        public IShadingBox ShadingBox { get; }

        public AboutPage(IAppEnabling appEnabling)
        {
            _initTask = new TaskCompletionSource<bool>();

            InitializeComponent();
            // shadingBox and grMain are filled by InitializeComponent, so this must come after it.
            ShadingBox =
                new XamarinShadingBox(shadingBox,
                                      appEnabling,
                                      _initTask,
                                      AppearingDrawAsync,
                                      InitSpecialControlsAsync,
                                      Free);
            // The button and the back action share this commander, so both act through the same
            // command source.
            ICommander commander = AboutPageButtonToGridAdding.AddButtons(grMain, ShadingBox);
            _viewModel = new AboutViewModel(new BackButtonAction(commander, ShadingBox, appEnabling));
            BindingContext = _viewModel;
            _authorView = new AuthorView(ShadingBox);
            grMain.Children.Add(_authorView);
            // Set last so load completion signals only after the author view is in the grid.
            _initTask.SetResult(true);
        }


        private Task AppearingDrawAsync()
        {
            return Task.CompletedTask;
        }

        private Task InitSpecialControlsAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The shading box calls this whenever a Shade ends in the Visible state.
        /// </summary>
        private void Free()
        {
            _authorView.Free();
        }

        /// <summary>
        /// The base handler is passed as a delegate, not called here; the back action decides the
        /// returned value.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return _viewModel.BackButtonAction.BackButtonPressed(base.OnBackButtonPressed);
        }
    }

    class AboutPageButtonToGridAdding
    {
        /// <summary>
        /// Returns the commander of the inner AboutGoBackButton, not of the WideButton that wraps
        /// it.
        /// </summary>
        public static ICommander AddButtons(Grid grid, IShadingBox shadingBox)
        {
            AboutGoBackButton aboutGoBackButton = new AboutGoBackButton();
            WideButton button = new WideButton(aboutGoBackButton, shadingBox);

            Grid.SetRow(button, 2);
            grid.Children.Add(button);

            return aboutGoBackButton.Commander;
        }
    }
}
