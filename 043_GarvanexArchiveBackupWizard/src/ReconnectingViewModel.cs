/*
 * Keeps the reconnecting dialog open until the connection reports Ready. It then closes the dialog
 * with true when an admin session exists and runs the cancel command otherwise. Cancel closes the
 * dialog with false.
 */
using System.Threading;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.ArchiveBackupWizard.Properties;

namespace Garvanex.ArchiveBackupWizard
{
    public class ReconnectingViewModel : DialogViewModel
    {
    	private readonly GarvanexConnection _connection;
        private readonly SynchronizationContext _synchronizationContext;

    	public ReconnectingViewModel(GarvanexConnection connection)
    	{
            Caption = Resources.ReconnectingViewModel_Caption;
            // Captured here so that state-change handlers can post the close back to this context;
            // construct the model on the thread that owns the dialog.
            _synchronizationContext = SynchronizationContext.Current;
    		_connection = connection;
    		CancelCommand = new HardCommand(ExecuteCancelCommand);
    		connection.ConnectionStateChanged += connection_StateChanged;
    	}

        public ICommand CancelCommand { get; }

        private void connection_StateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            if (e.ConnectionState == ConnectionState.Ready)
            {
                if (e.State.AdminSession != null)
                {
                    Helpers.Post(_synchronizationContext, () => Close(true));
                }
                else
                {
                    Helpers.Post(_synchronizationContext, () => CancelCommand.Execute(null));
                }
            }
        }

        protected override void OnClosed(ClosedEventArgs e)
		{
		    // Unsubscribing stops later state changes from posting closes to a dialog that is
		    // already closed.
		    _connection.ConnectionStateChanged -= connection_StateChanged;
			base.OnClosed(e);
		}

		private void ExecuteCancelCommand()
		{
			Close(false);
		}
	}
}
