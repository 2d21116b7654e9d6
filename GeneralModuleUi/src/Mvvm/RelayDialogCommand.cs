using System;
using System.Windows.Input;

namespace GeneralModuleUi.Mvvm
{
    /// <summary>
    /// A dialog button's command: runs the action on the command parameter, usually the dialog
    /// window.
    /// </summary>
    public class RelayDialogCommand : ICommand
    {
        private readonly Action<object> _execute;

        public RelayDialogCommand(Action<object> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
