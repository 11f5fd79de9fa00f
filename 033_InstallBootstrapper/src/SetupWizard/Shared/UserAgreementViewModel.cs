/*
 * Backs a dialog in which the user accepts an agreement. OK is allowed only while IsAccepted is
 * true and closes the dialog with true. Cancel is always allowed and closes it with false. Both
 * properties call Update only when their value actually changes.
 */
using Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Logging;

namespace Install.Bootstrapper.SetupWizard.Shared
{
    public class UserAgreementViewModel : DialogViewModel
    {
        private bool _isAccepted;
        private string _agreementPath;

        public UserAgreementViewModel()
        {
            OkCommand = new HardCommand(ExecuteOkCommand, CanExecuteOkCommand);
            CancelCommand = new HardCommand(ExecuteCancelCommand, CanExecuteCancelCommand);
        }

        public ICommand OkCommand { get; }
        public ICommand CancelCommand { get; }

        [NotifyPropertyChanged(false)]
        public bool IsAccepted
        {
            get
            {
                return _isAccepted;
            }
            set
            {
                // SetField returns true only when the value differs, so assigning the same value
                // skips Update.
                if (PropertyChangedNotifier.SetField(ref _isAccepted, value))
                {
                    Update();
                }
            }
        }

        [NotifyPropertyChanged(false)]
        public string AgreementPath
        {
            get
            {
                return _agreementPath;
            }
            set
            {
                if (PropertyChangedNotifier.SetField(ref _agreementPath, value))
                {
                    Update();
                }
            }
        }

        protected virtual bool CanExecuteCancelCommand()
        {
            return true;
        }

        protected virtual void ExecuteCancelCommand()
        {
            Close(false);
        }

        protected virtual bool CanExecuteOkCommand()
        {
            // Until the agreement is accepted, the OK command cannot run.
            return IsAccepted;
        }

        protected virtual void ExecuteOkCommand()
        {
            Close(true);
        }
    }
}
