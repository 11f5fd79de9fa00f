using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// Marks whether a property raises PropertyChanged by itself. False marks a computed or plain auto-property whose
    /// bindings are refreshed by ViewModel.Update().
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NotifyPropertyChangedAttribute : Attribute
    {
        public NotifyPropertyChangedAttribute(bool notify)
        {
            Notify = notify;
        }

        public bool Notify { get; private set; }
    }

    /// <summary>Sets backing fields and raises PropertyChanged for its owner when a value really changes.</summary>
    public class PropertyChangedNotifier
    {
        private readonly Action<string> _raise;

        public PropertyChangedNotifier(Action<string> raise)
        {
            _raise = raise;
        }

        public bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            _raise(propertyName);
            return true;
        }

        public void Raise(string propertyName)
        {
            _raise(propertyName);
        }
    }

    /// <summary>
    /// Base of the view models: PropertyChanged, field setters, and the commands it registers, whose enabled state is
    /// re-read on Update().
    /// </summary>
    public class ViewModel : INotifyPropertyChanged
    {
        private readonly List<ICommand> _commands = new List<ICommand>();
        private int _suspendCount;
        private bool _updatePending;

        public ViewModel()
        {
            PropertyChangedNotifier = new PropertyChangedNotifier(OnPropertyChanged);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected PropertyChangedNotifier PropertyChangedNotifier { get; private set; }

        public IEnumerable<ICommand> RegisteredCommands => _commands;

        /// <summary>Tells every binding that any property may have changed and re-reads the commands' state.</summary>
        public virtual void Update()
        {
            if (_suspendCount > 0)
            {
                _updatePending = true;
                return;
            }
            OnPropertyChanged(string.Empty);
            foreach (var command in _commands.ToArray())
                command.RaiseCanExecuteChanged();
        }

        public void RegisterCommand(ICommand command)
        {
            if (command != null && !_commands.Contains(command))
                _commands.Add(command);
        }

        /// <summary>Holds back Update() until the matching ResumeUpdates.</summary>
        public void SuspendUpdates()
        {
            _suspendCount++;
        }

        public void ResumeUpdates(bool update)
        {
            if (_suspendCount > 0)
                _suspendCount--;
            if (_suspendCount == 0 && (update || _updatePending))
            {
                _updatePending = false;
                Update();
            }
        }

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            return PropertyChangedNotifier.SetField(ref field, value, propertyName);
        }

        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            return PropertyChangedNotifier.SetField(ref field, value, propertyName);
        }

        /// <summary>Sets the field, raises PropertyChanged and then updates the whole view model.</summary>
        protected bool SetField2<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (!PropertyChangedNotifier.SetField(ref field, value, propertyName))
                return false;
            Update();
            return true;
        }

        protected bool SetProperty2<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            return SetField2(ref field, value, propertyName);
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>A view model that owns commands set through SetCommand.</summary>
    public class CommandViewModel : ViewModel
    {
        /// <summary>Stores the command in the view model's property (even one with a private setter) and registers it.</summary>
        public static void SetCommand<TViewModel>(TViewModel viewModel, Expression<Func<TViewModel, ICommand>> property, ICommand command) where TViewModel : ViewModel
        {
            var member = (PropertyInfo)((MemberExpression)property.Body).Member;
            var setter = member.GetSetMethod(true) ?? member.DeclaringType.GetProperty(member.Name).GetSetMethod(true);
            setter.Invoke(viewModel, new object[] { command });
            viewModel.RegisterCommand(command);
        }
    }

    /// <summary>Lets a view model be bound to a view by type.</summary>
    public interface IView
    {
        object ViewModel { get; set; }
    }

    /// <summary>Names the view class that shows a view model or a wizard step kind.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class)]
    public sealed class ViewAttribute : Attribute
    {
        public ViewAttribute(Type viewType)
        {
            ViewType = viewType;
        }

        public Type ViewType { get; private set; }

        /// <summary>When true, one view instance is kept and reused each time the step is shown.</summary>
        public bool Cache { get; set; }
    }

    public enum Bind
    {
        None,
        Update
    }
}

namespace Garvanex.Infrastructure.Bindings.Commands
{
    public interface ICommand
    {
        event EventHandler CanExecuteChanged;

        bool CanExecute();

        void Execute();

        void RaiseCanExecuteChanged();
    }

    /// <summary>A command over an execute action and a can-execute predicate; Execute does nothing while disabled.</summary>
    public class HardCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public HardCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute()
        {
            return _canExecute == null || _canExecute();
        }

        public void Execute()
        {
            if (CanExecute())
                _execute();
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// How a control is bound to a command. Every binding runs the command on a click and enables the control while the
    /// command can execute; Toggle, given for the visibility, also shows the control only then.
    /// </summary>
    public enum BindingOptions
    {
        None,
        Toggle,
        Enabled,
        OneWay,
        OneWayToSource,
        FullBinding,
        UpdateCommandEnable,
        UpdateControlCanExecutePropertyChanged,
        Visible,
        Hidden,
        GreyedOut,
        WhenCanExecuteChanges,
        EnableValidation,
        AllowNull,
        CanEnforceNull,
        NoUpdate,
        OnOut,
        ExecuteOnly,
        ReflectionEnabled,
        EnableDisableControl,
        HideShowControl
    }

    public static class CommandExtensions
    {
        /// <summary>Runs the command; the commands here take no parameter.</summary>
        public static void Execute(this ICommand command, object parameter)
        {
            command.Execute();
        }
    }
}
