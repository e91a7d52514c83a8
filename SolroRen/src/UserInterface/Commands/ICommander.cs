/*
 * Holds two async steps, FastInit and PostInitWork, each run against a commander dictionary.
 */
using System;
using System.Threading.Tasks;

namespace SolroRen.UserInterface.Commands
{
    public interface ICommander
    {
        Func<ICommanderDictionary, Task> FastInit { get; }
        Func<ICommanderDictionary, Task> PostInitWork { get; }
    }
}
