using System;
using System.Threading.Tasks;
using SolroRen.Navigation;
using SolroRen.Services;

namespace SolroRen.UserInterface.Commands.Implementations.SimpleCommanders
{
    /// <summary>
    /// Switches to a page: FastInit marks the switch ("ChangePage"); PostInitWork runs the task
    /// given, if any, then builds the page (or the one the task left under "SwitchPageFallback")
    /// and leaves its shading box under "PresentPage".
    /// </summary>
    public class SimpleCommanderForPageSwitch : ICommander
    {
        private readonly TargetPage _page;
        private readonly Func<ICommanderDictionary, Task> _beforeSwitch;

        public Func<ICommanderDictionary, Task> FastInit => MarkPageChangeAsync;
        public Func<ICommanderDictionary, Task> PostInitWork => SwitchPageAsync;

        public SimpleCommanderForPageSwitch(TargetPage page)
            : this(page, (Func<ICommanderDictionary, Task>)null)
        {
        }

        public SimpleCommanderForPageSwitch(TargetPage page, Func<Task> beforeSwitch)
            : this(page, beforeSwitch == null ? null : new Func<ICommanderDictionary, Task>(_ => beforeSwitch()))
        {
        }

        public SimpleCommanderForPageSwitch(TargetPage page, Func<ICommanderDictionary, Task> beforeSwitch)
        {
            _page = page;
            _beforeSwitch = beforeSwitch;
        }

        private static Task MarkPageChangeAsync(ICommanderDictionary commanderDictionary)
        {
            commanderDictionary.SetValue("ChangePage", true);
            return Task.CompletedTask;
        }

        private async Task SwitchPageAsync(ICommanderDictionary commanderDictionary)
        {
            if (_beforeSwitch != null)
            {
                await _beforeSwitch(commanderDictionary);
            }

            var page = (TargetPage)commanderDictionary.GetValue("SwitchPageFallback", _page);
            commanderDictionary.SetValue("PresentPage", IOC.Resolve<IPagePresenter>().InitPage(page, commanderDictionary));
        }
    }
}
