using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Wizards.BackupRestore
{
	/// <summary>The progress page of the backup and of the restore: the percentage done; Cancel stops a backup; Exit is hidden while the work runs.</summary>
	public class BackupRestoreProgressView : BackupRestorePageView
	{
		private readonly GarvanexProgressBar _progress;

		public BackupRestoreProgressView()
		{
			_progress = new GarvanexProgressBar { Name = "_progress", Dock = DockStyle.Top };
			AddContent(NewLabel("_caption", "Please wait."), _progress);
			IsExitVisible = false;
		}

		protected override void BindViewModel()
		{
			base.BindViewModel();

			_header.Text = BackupRestoreViewModel.FlowKind == FlowKind.Backup ? "Backing up the server configuration" : "Restoring the server configuration";
			ControlBindings.AddCommandBinding(_next, BackupRestoreViewModel.NextCommand, Bind.Update);
			ControlBindings.AddCommandBinding(_cancel, BackupRestoreViewModel.CancelCommand, Bind.Update);
			ControlBindings.AddOneWayBinding(_progress, x => x.Value, BackupRestoreViewModel, x => x.Percent);
		}
	}
}
