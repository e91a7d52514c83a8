using System;
using System.Threading.Tasks;

namespace SolroRen.UserInterface.Commands.Implementations.SimpleCommanders
{
    /// <summary>
    /// Hands its index to the action in FastInit, for a choice among list entries.
    /// </summary>
    public class SimpleCommanderForIndexSelection : ICommander
    {
        public Func<ICommanderDictionary, Task> FastInit { get; }
        public Func<ICommanderDictionary, Task> PostInitWork => null;

        public SimpleCommanderForIndexSelection(Func<int, ICommanderDictionary, Task> action, int index)
        {
            FastInit = commanderDictionary => action(index, commanderDictionary);
        }
    }
}
