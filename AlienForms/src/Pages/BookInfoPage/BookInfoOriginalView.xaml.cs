/*
 * Shows a list of master games and a text label, and passes background initialization, first
 * drawing and freeing on to that list. Init must supply the view model before OnMasterGameClick
 * runs. A click stores the index, runs the list's click animation and a button animation, and
 * opens the chosen game on a background task to prepare a replay page.
 */
using SolroRen.Diagrams.PaintingGroups.OriginalGroup.Implementations;
using SolroRen.Graphics.Glyphs;
using SolroRen.Misc;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.UserInterface;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.Animations;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.ListView;
using SolroRen.ViewModels.Pages.BookInfo;

using AlienForms.CustomControls.ListView;
using AlienForms.Graphics.Resolution;
using AlienForms.Graphics.Themes;

using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlienForms.Pages.BookInfoPage
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BookInfoOriginalView : ContentView, ISpecialControl, IFreeResources
	{
		private BookInfoViewModel _bookInfoViewModel;
		public void Init(BookInfoViewModel bookInfoViewModel)
		{
			_bookInfoViewModel = bookInfoViewModel;
		}

		public IListView MasterGames => lvMasterGames;

		public string LeelaText
		{
			set
			{
				txtLeela.Text = value;
			}
		}

		/// <summary>
		/// Stays -1 until a game is clicked.
		/// </summary>
		private int _masterIndex = -1;

		public BookInfoOriginalView()
		{
			InitializeComponent();
		}

		public Task BackgroundInitializationAsync()
		{
			return lvMasterGames.BackgroundInitializationAsync();
		}

		public void Free()
		{
			lvMasterGames.Free();
		}

		public void OnFirstDraw()
		{
			lvMasterGames.OnFirstDraw();
		}

		private void OnMasterGameClick(int index)
		{
			// LoadGame gets only the commander dictionary, so it reads the index from this field.
			_masterIndex = index;
			var animator = new ButtonAnimator(_bookInfoViewModel.ShadingBox);
			new ThreePartsAnimationCommander(
				new SimpleCommander(FastInit, LoadGame),
				() => lvMasterGames.AnimateClick(index),
				animator.PreparePresentActionAsync,
				animator.PresentAnimationAsync).ExecuteAsync();
		}

		private Task FastInit(ICommanderDictionary commanderDictionary)
		{
			// Sets a flag in the shared dictionary, which is later passed to InitPage.
			commanderDictionary.SetValue("ChangePage", true);
			return Task.CompletedTask;
		}

		private Task LoadGame(ICommanderDictionary commanderDictionary)
		{
			return Task.Run(() =>
			{
				// The `as` cast gives null if the item at that index is not an OriginalGameInfo.
				_bookInfoViewModel.OpenGame(lvMasterGames.GetItem(_masterIndex) as OriginalGameInfo);
				var presentPage = IOC.Resolve<IPagePresenter>().InitPage(TargetPage.Replay, commanderDictionary);
				// Stores the prepared page in the dictionary so later command stages can read it.
				commanderDictionary.SetValue("PresentPage", presentPage);
			});
		}
	}
}
