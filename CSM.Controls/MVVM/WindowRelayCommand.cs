using System;
using System.Windows.Input;

namespace CSM.Controls.MVVM
{
    /// <summary>A command that also gets the element that invoked it (the sender).</summary>
    public interface IWindowCommand : ICommand
    {
        bool CanExecute(object sender, object parameter);

        void Execute(object sender, object parameter);
    }

    /// <summary>
    /// Runs a handler that takes the invoking element and the parameter. Bound from XAML, the
    /// CommandParameter is the invoking element (RelativeSource Self), and it is passed as both.
    /// </summary>
    public class WindowRelayCommand : IWindowCommand
    {
        private readonly Action<object, object> _execute;
        private readonly Func<object, object, bool> _canExecute;

        public WindowRelayCommand(Action<object, object> execute) : this(execute, null)
        {
        }

        public WindowRelayCommand(Action<object, object> execute, Func<object, object, bool> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object sender, object parameter)
        {
            return _canExecute == null || _canExecute(sender, parameter);
        }

        public void Execute(object sender, object parameter)
        {
            _execute(sender, parameter);
        }

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute(parameter, parameter);
        }

        void ICommand.Execute(object parameter)
        {
            Execute(parameter, parameter);
        }
    }
}
