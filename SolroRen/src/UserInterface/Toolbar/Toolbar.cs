/*
 * Plain mutable holder pairing toolbar button descriptions with menu items; it does no work.
 */
using System.Collections.Generic;
using SolroRen.UserInterface.Menu.Implementations;

namespace SolroRen.UserInterface.Toolbar
{
    public class Toolbar : IToolbar
    {
        public IEnumerable<IToolbarButtonDescription> Buttons { get; set; }
        public IEnumerable<IMenuItem> Menu { get; set; }
    }
}
