/*
 * Rebuilds the toolbar's content whenever its binding context changes, taking the shading box from
 * an IShadingSupport context and the toolbar data from an IToolbarSupport context.
 */
using SolroRen.Navigation;
using SolroRen.UserInterface.Toolbar;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlienForms.CustomControls.Toolbox
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Toolbar : ContentView
    {
        /// <summary>
        /// Null when the binding context is not IShadingSupport; still passed on to GetLayout.
        /// </summary>
        IShadingBox _shadingBox;

        public Toolbar()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Tying toolbar to the shading box
            _shadingBox = (BindingContext as IShadingSupport)?.ShadingBox;
            // Must run after the field is set, because Repaint reads it.
            Repaint();
        }

        void Repaint()
        {
            IToolbarSupport context = BindingContext as IToolbarSupport;
            if (context == null)
            {
                // Leaves the existing Content unchanged.
                return;
            }

            // Drawing the toolbar
            Content = ToolbarItemsInserting.GetLayout(_shadingBox, context);
        }
    }
}
