/*
 * Describes a toolbar as a sequence of button descriptions.
 */
using System.Collections.Generic;

namespace SolroRen.UserInterface.Toolbar
{
    public interface IToolbar
    {
        IEnumerable<IToolbarButtonDescription> Buttons { get; }
    }
}
