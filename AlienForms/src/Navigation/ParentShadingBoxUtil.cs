/*
 * Walks up the Parent chain to the nearest ancestor implementing IShadingSupport and returns its
 * shading box.
 */
using SolroRen.Navigation;
using Xamarin.Forms;

namespace AlienForms.Navigation
{
    static class ParentShadingBoxUtil
    {
        public static IShadingBox GetParentShadingBox(this Element element)
        {
            // Only ancestors are checked, never the element itself; reaching the root with no
            // match returns null.
            while (element.Parent != null)
            {
                if (element.Parent is IShadingSupport support)
                    return support.ShadingBox;
                
                element = element.Parent;
            }

            return null;
        }
    }
}
