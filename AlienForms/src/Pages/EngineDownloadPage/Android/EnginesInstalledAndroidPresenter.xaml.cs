/*
 * Shows, in a XAML content view, a translated line stating how many installed engines a presented
 * list holds, setting the label synchronously through the presenter interface.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SolroRen.Chess.Engines;
using SolroRen.Presenters;
using SolroRen.Services;
using SolroRen.Translations.Builders;
using AlienForms.Graphics.Resolution;
using AlienForms.Graphics.Themes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlienForms.Pages.EngineDownloadPage.Android
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnginesInstalledAndroidPresenter : ContentView, IObjectPresenter
    {
        public EnginesInstalledAndroidPresenter()
        {
            // Builds the XAML-defined children, including txtInfo, which PresentAsync writes to.
            this.InitializeComponent();
        }

        #region IObjectPresenter implementation

        public Task PresentAsync(object item)
        {
            // Null leaves the count at zero, so the label shows the zero-engine text instead of
            // throwing.
            var enginesInfo = item as List<IInstalledEngine>;
            // An item that is not a List<IInstalledEngine>, such as an engine array, also fails
            // the cast and shows zero.
            int N = 0;
            if (enginesInfo != null)
            {
                N = enginesInfo.Count;
            }
            txtInfo.Text = TranslationStringNumberOfAvailableEnginesX.Get(N);

            // The work is synchronous, so an already completed task is returned.
            return Task.CompletedTask;
        }

        #endregion
    }
}
