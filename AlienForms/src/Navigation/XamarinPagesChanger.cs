/*
 * Declares an empty class with no members, so it holds no state or behavior.
 */
using SolroRen.Navigation;
using SolroRen.ViewModels.Pages.About;
using AlienForms.Navigation.ShadingBox;
using AlienForms.Pages.About;

namespace AlienForms.Navigation
{
    class XamarinPagesChanger
    {
    } //end class
} //end namespace
