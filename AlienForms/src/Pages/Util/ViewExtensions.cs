/*
 * Walks a visual element's Parent chain upward and returns the nearest ancestor that is a Page; a
 * null element or no page ancestor yields null.
 */
using Xamarin.Forms;

namespace AlienForms.Pages.Util
{
    public static class ViewExtensions
    {
        public static Page GetParentPage(this VisualElement element)
        {
            if (element != null)
            {
                for (Element parent = element.Parent; parent != null; parent = parent.Parent)
                {
                    if (parent is Page)
                    {
                        return parent as Page;
                    }
                }
            }

            return null;
        }
    }
}
