/*
 * Exposes a view together with its mutable list of child views.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace AlienForms.CustomControls.ListView
{
    internal interface IChildrenList
    {
        View View { get; }
        IList<View> Children { get; }
    }
}
