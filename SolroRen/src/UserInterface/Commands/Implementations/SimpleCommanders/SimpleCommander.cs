using System;
using System.Threading.Tasks;

namespace SolroRen.UserInterface.Commands.Implementations.SimpleCommanders
{
    /// <summary>
    /// A commander made of its two parts as given; either may be null.
    /// </summary>
    public class SimpleCommander : ICommander
    {
        /// <summary>
        /// Does nothing.
        /// </summary>
        public static ICommander EmptyCommander { get; } = new SimpleCommander();

        public Func<ICommanderDictionary, Task> FastInit { get; }
        public Func<ICommanderDictionary, Task> PostInitWork { get; }

        public SimpleCommander(Func<ICommanderDictionary, Task> fastInit = null, Func<ICommanderDictionary, Task> postInitWork = null)
        {
            FastInit = fastInit;
            PostInitWork = postInitWork;
        }
    }
}
