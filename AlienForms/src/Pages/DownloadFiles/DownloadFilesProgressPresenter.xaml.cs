/*
 * Shows a data-files download status in one label, choosing the message from the view model's
 * percentage.
 */
using System.Threading.Tasks;
using SolroRen.Localization.Texts;
using SolroRen.Presenters;
using SolroRen.Translations.Builders;
using SolroRen.ViewModels.Pages.DataFiles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlienForms.Pages.DownloadFiles
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DownloadFilesProgressPresenter : ContentView, IObjectPresenter
	{
		public DownloadFilesProgressPresenter()
		{
			this.InitializeComponent();
		}

		public Task PresentAsync(object item)
		{
			// Items of any other type are ignored.
			if (!(item is IDataFilesProgress viewModel)) return Task.CompletedTask;

			string strInfo;
			// A percentage of -1 reports the total size still to download, and 100 means all files
			// are present.
			if (viewModel.Percentage == -1) strInfo = TranslationStringWeNeedToDownloadXMBTotal.Get(viewModel.TotalSize);
			else if (viewModel.Percentage == 100) strInfo = CommonTexts.YouHaveAllDataFiles;
			else strInfo = TranslationStringDownloadProgress.Get(viewModel.Percentage);

			// The label is set on the UI thread, so the returned task can complete before the text
			// changes.
			Device.BeginInvokeOnMainThread(() =>
			{
				this.txtProgress.Text = strInfo;
			});

			return Task.CompletedTask;
		}
	}
}
