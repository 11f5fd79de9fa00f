/*
 * Hosts a view in a form and ties the form's life to the view's dialog view model. Setting Control
 * sizes the form from the view and, for an IDialogView, takes its buttons and attaches to its view
 * model, whose Caption becomes the title. A close the user starts must pass QueryClose, while one
 * the view model requests skips it. OnFormClosed then settles Result, detaches and calls
 * NotifyClosed, and a form shown again reattaches.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Garvanex.Controls;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// The form that hosts a dialog view: its caption follows the view model, a close the user starts asks the view
    /// model first, and the view model's Close(success) closes it with OK or Cancel.
    /// </summary>
    public class ViewDialog : XtraForm
    {
        private Control _control;
        private IDialogViewModel _viewModel;
        private bool _closingByViewModel;

        public ViewDialog()
        {
            AutoScaleMode = AutoScaleMode.Font;
            StartPosition = FormStartPosition.CenterParent;
            // Without a default icon the form keeps its own icon but hides it.
            Icon = UiGlobals.DefaultDialogIcon ?? Icon;
            ShowIcon = UiGlobals.DefaultDialogIcon != null;
        }

        /// <summary>The hosted view; the form takes its size and minimum size.</summary>
        public Control Control
        {
            get { return _control; }
            set
            {
                if (_control != null)
                    Controls.Remove(_control);
                _control = value;
                if (value == null)
                    return;
                // Size and minimum are read before docking and adding, since a docked child takes
                // the form's client size.
                var size = value.Size;
                var minimum = value.MinimumSize;
                value.Dock = DockStyle.Fill;
                ClientSize = size;
                if (!minimum.IsEmpty)
                    MinimumSize = SizeFromClientSize(minimum);
                Controls.Add(value);
                if (value is IDialogView dialogView)
                {
                    AcceptButton = dialogView.AcceptButton;
                    CancelButton = dialogView.CancelButton;
                    Attach(dialogView.DialogViewModel);
                }
            }
        }

        /// <summary>How the dialog closed; null while it is open.</summary>
        public ClosedEventArgs Result { get; private set; }

        private void Attach(IDialogViewModel viewModel)
        {
            _viewModel = viewModel;
            if (viewModel == null)
                return;
            Text = viewModel.Caption;
            if (viewModel is INotifyPropertyChanged notify)
                notify.PropertyChanged += ViewModel_PropertyChanged;
            viewModel.CloseRequested += ViewModel_CloseRequested;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An empty name, as ViewModel.Update raises, means any property may have changed.
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == "Caption")
                Text = _viewModel.Caption;
        }

        private void ViewModel_CloseRequested(object sender, ClosedEventArgs e)
        {
            _closingByViewModel = true;
            Result = e;
            // On a modal form setting DialogResult closes it; a modeless one needs Close.
            DialogResult = e.IsSuccess ? DialogResult.OK : DialogResult.Cancel;
            if (!Modal)
                Close();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible && Result != null)
            {
                // Shown again after a close: listen to the view model again, and start without the last result (Mono keeps it).
                DialogResult = DialogResult.None;
                Attach(_viewModel);
            }
            if (Visible)
                Result = null;
            base.OnVisibleChanged(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Base runs first so a FormClosing handler can cancel; the flag is cleared either way,
            // so the next close the user starts asks QueryClose again.
            base.OnFormClosing(e);
            if (!e.Cancel && !_closingByViewModel && _viewModel != null && !_viewModel.QueryClose())
                e.Cancel = true;
            _closingByViewModel = false;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (Result == null)
                Result = new ClosedEventArgs(DialogResult == DialogResult.OK || DialogResult == DialogResult.Yes, DialogResult);
            if (_viewModel != null)
            {
                if (_viewModel is INotifyPropertyChanged notify)
                    notify.PropertyChanged -= ViewModel_PropertyChanged;
                _viewModel.CloseRequested -= ViewModel_CloseRequested;
                // Handlers come off before NotifyClosed, since a form shown again attaches them
                // anew.
                _viewModel.NotifyClosed(Result);
            }
        }
    }
}
