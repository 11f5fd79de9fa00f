/*
 * Acts on the choice made on the finish-options page. Option holds the selection through
 * SetField2, and OkCommand acts on the chosen value. It either returns to the previous page, fills
 * the Completed page and switches flow, or cancels through the wizard.
 */
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.ArchiveBackupWizard
{
    public class FinishOptionViewModel : ValidatableViewModel
    {
        private readonly ArchiveBackupViewModel _wizard;
        private FinishOption _option;

        public FinishOptionViewModel(ArchiveBackupViewModel wizard)
        {
            Validation = ValidationType.SilentExt;

            _wizard = wizard;

            this.OkCommand = new HardCommand(ExecuteOkCommand, null);
        }

        [NotifyPropertyChanged(false)]
        public FinishOption Option
        {
            get => _option;
            set => SetField2(ref _option, value);
        }

        #region Commands

        public ICommand OkCommand { get; }

        /// <summary>
        /// SaveSession leaves the stored task in place and shows the paused texts. SaveFiles
        /// removes the task first and shows the interrupted texts. An Option value that matches no
        /// case does nothing.
        /// </summary>
        private void ExecuteOkCommand()
        {
            switch (_option)
            {
                case FinishOption.Continue:
                    _wizard.ExecutePreviousCommand();
                    break;

                case FinishOption.SaveSession:
                    _wizard.Completed.SetSavedWithProgress();
                    _wizard.SetFlow(ArchiveBackupFlowKind.Completed);
                    break;

                case FinishOption.SaveFiles:
                    ArchiveBackupSession.RemoveTask();
                    _wizard.Completed.SetSaved();
                    _wizard.SetFlow(ArchiveBackupFlowKind.Completed);
                    break;

                case FinishOption.Cleanup:
                    _wizard.UserCancel();
                    break;
            }
        }

        #endregion
    }
}
