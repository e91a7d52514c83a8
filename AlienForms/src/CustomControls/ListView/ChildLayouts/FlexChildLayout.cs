/*
 * Wraps a Xamarin.Forms FlexLayout behind IChildrenList, exposing the layout as View and its child
 * collection as Children, so views added to Children appear in the flex layout.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace AlienForms.CustomControls.ListView.ChildLayouts
{
    internal class FlexChildLayout : IChildrenList
    {
        readonly FlexLayout _flexLayout;

        public View View => _flexLayout;

        public IList<View> Children => _flexLayout.Children;

        public FlexChildLayout()
        {
            // Children flow in rows and wrap onto new rows, all packed toward the start with no
            // margin or padding.
            _flexLayout = new FlexLayout
            {
                Wrap = FlexWrap.Wrap,
                Direction = FlexDirection.Row,
                JustifyContent = FlexJustify.Start,
                VerticalOptions = LayoutOptions.Start,
                AlignItems = FlexAlignItems.Start,
                AlignContent = FlexAlignContent.Start,
                Margin = 0,
                Padding = 0
            };
        }
    }
}
