// Stand-in for SoltaRia.Common's DelegateCommand: an ICommand that runs the given action.
using System;
using System.Windows.Input;

namespace SoltaRia.Common.Base
{
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> execute;

        public DelegateCommand(Action<T> execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute(parameter is T value ? value : default);
        }
    }
}
