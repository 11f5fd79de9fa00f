using System;
using System.Drawing;

namespace Garvanex.Infrastructure.Bindings.Commands
{
    /// <summary>A command with the text (and image) of the control that shows it.</summary>
    public class UiCommand : ICommand
    {
        private readonly ICommand _command;

        public UiCommand(ICommand command)
        {
            _command = command;
            _command.CanExecuteChanged += (s, e) => CanExecuteChanged?.Invoke(this, e);
        }

        public string Text { get; set; }

        public Image Image { get; set; }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute()
        {
            return _command.CanExecute();
        }

        public void Execute()
        {
            _command.Execute();
        }

        public void RaiseCanExecuteChanged()
        {
            _command.RaiseCanExecuteChanged();
        }
    }
}

namespace Garvanex.Infrastructure.Annotations
{
    /// <summary>Marks a member used through reflection or the designer, so that it does not count as unused.</summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}
