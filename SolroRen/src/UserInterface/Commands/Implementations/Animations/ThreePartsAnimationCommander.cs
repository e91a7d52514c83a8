using System;
using System.Threading.Tasks;

namespace SolroRen.UserInterface.Commands.Implementations.Animations
{
    /// <summary>
    /// Runs a commander with animations in three parts, all sharing one new dictionary per run:
    /// the primary animation together with the commander's FastInit; then the clean animation
    /// together with its PostInitWork; then the present animation together with the present
    /// action the commander stored under "TaskAfterClean". Any part may be null.
    /// </summary>
    public class ThreePartsAnimationCommander : IAnimatedCommander
    {
        private readonly ICommander _commander;
        private readonly Func<Task> _primaryAnimation;
        private readonly Func<ICommanderDictionary, Task> _cleanAnimation;
        private readonly Func<ICommanderDictionary, Task> _presentAnimation;

        public ThreePartsAnimationCommander(ICommander commander, Func<Task> primaryAnimation)
            : this(commander, primaryAnimation, null, null)
        {
        }

        public ThreePartsAnimationCommander(ICommander commander,
            Func<Task> primaryAnimation,
            Func<ICommanderDictionary, Task> cleanAnimation,
            Func<ICommanderDictionary, Task> presentAnimation)
        {
            _commander = commander;
            _primaryAnimation = primaryAnimation;
            _cleanAnimation = cleanAnimation;
            _presentAnimation = presentAnimation;
        }

        public async Task ExecuteAsync()
        {
            ICommanderDictionary dictionary = new DefaultCommanderDictionary();

            await Task.WhenAll(Run(_primaryAnimation), Run(_commander?.FastInit, dictionary));
            await Task.WhenAll(Run(_cleanAnimation, dictionary), Run(_commander?.PostInitWork, dictionary));

            var presentAction = dictionary.GetValue("TaskAfterClean", null) as Func<Task>;
            await Task.WhenAll(Run(_presentAnimation, dictionary), Run(presentAction));
        }

        private static Task Run(Func<Task> part)
        {
            return part == null ? Task.CompletedTask : part();
        }

        private static Task Run(Func<ICommanderDictionary, Task> part, ICommanderDictionary dictionary)
        {
            return part == null ? Task.CompletedTask : part(dictionary);
        }
    }
}
