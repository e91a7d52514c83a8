/*
 * Wraps a Xamarin.Forms StackLayout behind IChildrenList, exposing it as View and its children as
 * Children, with the orientation chosen by the caller.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace AlienForms.CustomControls.ListView.ChildLayouts
{
    internal class StackChildLayout : IChildrenList
    {
        readonly StackLayout _stackLayout;

        public View View => _stackLayout;

        public IList<View> Children => _stackLayout.Children;

        public StackChildLayout(StackOrientation orientation)
        {
            // Zero spacing, margin and padding keep children flush against each other.
            _stackLayout = new StackLayout
            {
                Orientation = orientation,
                Margin = 0,
                Padding = 0,
                Spacing = 0
            };
        }
    }
}
