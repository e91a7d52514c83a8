using System;
using System.Windows.Input;

namespace SolroRen.ViewModels.Commands
{
    /// <summary>
    /// A bindable command that can always run and runs the action given.
    /// </summary>
    public class SimpleCommand : ICommand
    {
        private readonly Action<object> _action;

        public event EventHandler CanExecuteChanged;

        public SimpleCommand(Action<object> action)
        {
            _action = action;
        }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _action(parameter);
    }
}
