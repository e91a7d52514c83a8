/*
 * A XAML page that loads its markup, wraps its named box view in a XamarinShadingBox exposed
 * through IShadingSupport, and fades in a label.
 */
using System;
using SolroRen.Navigation;
using SolroRen.Services;
using AlienForms.Navigation.ShadingBox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlienForms.Pages.InitialPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InitPage : ContentPage, IShadingSupport
    {
        //--------------------------------------------

        public IShadingBox ShadingBox { get; }

        public InitPage()
        {
            InitializeComponent();

            // This must follow InitializeComponent, which assigns the XAML-named shadingBox field;
            // the optional callbacks are all left null.
            this.ShadingBox = new XamarinShadingBox
            (
                boxView: this.shadingBox,
                appEnabling: IOC.Resolve<IAppEnabling>(),
                initCompleted: null,
                appearing: null,
                initSpecialControls: null,
                freeResources: null
            );

            // Animates from the label's current opacity to fully opaque over 2000 ms, without
            // being awaited.
            this.lblAlienChess.FadeTo(opacity: 1.0, length: 2000u, easing: Easing.SinInOut);
        }

        protected override Boolean OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the hardware back button does not
            // leave this page.
            return true;
        }
    }
}
