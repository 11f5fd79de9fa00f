/*
 * Builds a window around CreateDefaultView with this view-model as its DataContext, its title
 * bound to Title and its owner found from the sender through MessageBox.FindWindow. _closeWindow
 * ties Close to that window only while ShowDialog runs; outside that, Accept and Cancel still set
 * DialogResult but close nothing. ShowDialog returns the view-model's DialogResult, which is never
 * reset, so a window closed another way returns whatever it held before.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CSM.Controls.MVVM;

namespace CSM.Controls
{
    /// <summary>
    /// The view-model of a modal dialog: ShowDialog opens its default view in a window owned by the
    /// sender's window; Accept (while CanAccept) and Cancel close it with the matching result.
    /// </summary>
    public abstract class DialogViewModel : ViewModel
    {
        private bool _canAccept = true;
        private Action<bool> _closeWindow;

        protected DialogViewModel()
        {
            // WindowRelayCommand follows CommandManager.RequerySuggested, so the accept button's
            // enabled state tracks CanAccept when WPF requeries commands.
            AcceptCommand = new WindowRelayCommand((s, p) => OnAccept(), (s, p) => CanAccept);
            CancelCommand = new WindowRelayCommand((s, p) => OnCancel());
        }

        public ICommand AcceptCommand { get; }
        public ICommand CancelCommand { get; }

        public bool CanAccept
        {
            get => _canAccept;
            set => SetProperty(ref _canAccept, value);
        }

        public bool? DialogResult { get; private set; }

        public bool? ShowDialog(object owner)
        {
            var window = new Window
            {
                Content = CreateDefaultView(),
                DataContext = this,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                Owner = MessageBox.FindWindow(owner),
            };
            // CenterOwner needs an owner; with none found the window centres on the screen.
            window.WindowStartupLocation = window.Owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen;
            window.SetBinding(Window.TitleProperty, nameof(Title));
            // Setting DialogResult on a modal window closes it and ends window.ShowDialog.
            _closeWindow = result => window.DialogResult = result;
            try
            {
                window.ShowDialog();
            }
            finally
            {
                // Cleared in finally so a later Close, after the window is gone, does not reach
                // it.
                _closeWindow = null;
            }

            return DialogResult;
        }

        protected abstract FrameworkElement CreateDefaultView();

        protected virtual void OnAccept()
        {
            Close(true);
        }

        protected virtual void OnCancel()
        {
            Close(false);
        }

        private void Close(bool result)
        {
            // Set before closing, so it is already in place when ShowDialog returns it.
            DialogResult = result;
            _closeWindow?.Invoke(result);
        }
    }
}
