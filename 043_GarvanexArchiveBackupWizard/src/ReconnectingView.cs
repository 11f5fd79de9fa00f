/*
 * Dialog shown while reconnecting. It declares ReconnectingViewModel as its view model, binds the
 * cancel button to that model's CancelCommand when a view model is bound, and clears all bindings
 * when it is unbound.
 */
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.ArchiveBackupWizard
{
    public partial class ReconnectingView : GarvanexXtraView,IDialogView
    {
        public ReconnectingView()
        {
            InitializeComponent();
            ViewModelType = typeof(ReconnectingViewModel);
            ViewModelBinding += OnViewModelBinding;
            ViewModelUnbinding += ReconnectingView_ViewModelUnbinding;
        }

        private void ReconnectingView_ViewModelUnbinding(object sender, System.EventArgs e)
        {
            ControlBindings.Clear();
        }

        private void OnViewModelBinding(object sender, System.EventArgs e)
        {
            ControlBindings.AddCommandBinding(_cancel, ReconnectingViewModel.CancelCommand);
        }

        private ReconnectingViewModel ReconnectingViewModel {
            get { return (ReconnectingViewModel) ViewModel; }
        }

        /// <summary>
        /// Casts to the base DialogViewModel, from which ReconnectingViewModel derives.
        /// </summary>
        public IDialogViewModel DialogViewModel {
            get { return (DialogViewModel) ViewModel; }
        }

        public IButtonControl AcceptButton
        {
            get
            {
                // No accept button is offered; cancel is the only button exposed to the dialog
                // host.
                return null;
            }
        }

        public IButtonControl CancelButton
        {
            get
            {
                return _cancel;
            }
        }
    }
}
