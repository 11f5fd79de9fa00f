using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Garvanex.Infrastructure.Bindings
{
    public class ClosingEventArgs : CancelEventArgs
    {
    }

    public class ClosedEventArgs : EventArgs
    {
        public ClosedEventArgs(bool isSuccess) : this(isSuccess, isSuccess ? DialogResult.OK : DialogResult.Cancel)
        {
        }

        public ClosedEventArgs(bool isSuccess, DialogResult dialogResult)
        {
            IsSuccess = isSuccess;
            DialogResult = dialogResult;
        }

        public bool IsSuccess { get; private set; }

        /// <summary>Whether the dialog closed with success (its result accepted).</summary>
        public bool IsAccepted => IsSuccess;
        public DialogResult DialogResult { get; private set; }
    }

    public interface IDialogViewModel
    {
        string Caption { get; }

        event EventHandler<ClosedEventArgs> CloseRequested;

        event EventHandler<ClosedEventArgs> Closed;

        void Close(bool isSuccess);

        /// <summary>Asks the view model whether the user may close the dialog now.</summary>
        bool QueryClose();

        /// <summary>Called by the dialog once it has closed.</summary>
        void NotifyClosed(ClosedEventArgs e);
    }

    /// <summary>A view that a dialog form hosts.</summary>
    public interface IDialogView
    {
        IDialogViewModel DialogViewModel { get; }

        IButtonControl AcceptButton { get; }

        IButtonControl CancelButton { get; }
    }

    /// <summary>
    /// A view model shown in a dialog: Close(success) asks the dialog to close, OnRequestClose may veto a close the
    /// user starts, Closed tells the result.
    /// </summary>
    public class DialogViewModel : ValidatableViewModel, IDialogViewModel
    {
        private string _caption;

        public string Caption
        {
            get { return _caption; }
            set { SetProperty(ref _caption, value); }
        }

        public event EventHandler<ClosedEventArgs> CloseRequested;

        public event EventHandler<ClosedEventArgs> Closed;

        /// <summary>Closes the dialog with this result; without a dialog the view model closes at once.</summary>
        public void Close(bool isSuccess)
        {
            var e = new ClosedEventArgs(isSuccess);
            var closeRequested = CloseRequested;
            if (closeRequested != null)
                closeRequested(this, e);
            else
                NotifyClosed(e);
        }

        /// <summary>False while the dialog must stay open (the user cannot close it).</summary>
        public virtual bool CanClose { get; set; } = true;

        public bool QueryClose()
        {
            if (!CanClose)
                return false;
            var e = new ClosingEventArgs();
            OnRequestClose(e);
            return !e.Cancel;
        }

        public void NotifyClosed(ClosedEventArgs e)
        {
            OnClosed(e);
        }

        protected virtual void OnRequestClose(ClosingEventArgs e)
        {
        }

        protected virtual void OnClosed(ClosedEventArgs e)
        {
            Closed?.Invoke(this, e);
        }
    }

    public class DialogOptions
    {
        public DialogOptions(bool showInTaskbar, FormStartPosition startPosition) : this(showInTaskbar, startPosition, FormWindowState.Normal)
        {
        }

        public DialogOptions(bool showInTaskbar, FormStartPosition startPosition, FormWindowState windowState)
        {
            ShowInTaskbar = showInTaskbar;
            StartPosition = startPosition;
            WindowState = windowState;
        }

        public bool ShowInTaskbar { get; private set; }
        public FormStartPosition StartPosition { get; private set; }
        public FormWindowState WindowState { get; private set; }
    }
}
