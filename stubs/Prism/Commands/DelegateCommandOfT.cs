// Stand-in for Prism's Prism.Commands.DelegateCommand<T>: an ICommand that runs an action on its parameter.
using System;
using System.Windows.Input;

namespace Prism.Commands
{
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _executeMethod;

        public DelegateCommand(Action<T> executeMethod)
        {
            _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
        }

        /// <summary>
        /// The command can always execute, so this never fires.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// A null parameter arrives as default(T); any other must be a T.
        /// </summary>
        public void Execute(object parameter)
        {
            _executeMethod(parameter == null ? default : (T)parameter);
        }
    }
}
