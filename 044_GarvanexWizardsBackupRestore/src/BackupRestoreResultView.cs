/*
 * Shows the outcome page of a backup or restore, a single message with no Back or Cancel.
 * BindViewModel reads the current step's ViewKind once and uses it to pick the header, whether
 * Next shows as "Start again" bound to the restart command, and the message text. The action
 * binding recomputes the message when ErrorCode changes.
 */
using System.IO;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Wizards.BackupRestore
{
	/// <summary>
	/// The success and failed pages of the backup and of the restore: their message; Exit closes the wizard and, on a
	/// failed page, Next starts it again.
	/// </summary>
	public class BackupRestoreResultView : BackupRestorePageView
	{
		private readonly GarvanexLabel _message;

		public BackupRestoreResultView()
		{
			_message = NewLabel("_message");
			AddContent(_message);
			IsPreviousVisible = false;
			_cancel.Visible = false;
		}

		protected override void BindViewModel()
		{
			base.BindViewModel();

			// With no current step the kind is null: the header reads "Restore", Next stays hidden
			// and the message is null.
			var kind = (BackupRestoreStepKind?)BackupRestoreViewModel.CurrentStep?.ViewKind;
			var failed = kind == BackupRestoreStepKind.BackupFailed || kind == BackupRestoreStepKind.RestoreFailed;
			_header.Text = kind == BackupRestoreStepKind.BackupSuccess || kind == BackupRestoreStepKind.BackupFailed ? "Backup" : "Restore";
			_next.Text = "Start again";
			_next.Visible = failed;
			if (failed)
				ControlBindings.AddCommandBinding(_next, BackupRestoreViewModel.RestartCommand, Bind.Update);
			// The message uses the kind captured here together with the view model's values at
			// each update.
			ControlBindings.AddActionBinding(_message, BackupRestoreViewModel, x => x.ErrorCode, (message, viewModel) => message.Text = Message(kind, viewModel));
		}

		private static string Message(BackupRestoreStepKind? kind, BackupRestoreViewModel viewModel)
		{
			switch (kind)
			{
				case BackupRestoreStepKind.BackupSuccess:
					return "The server configuration is saved in the restore point " + viewModel.BackupViewModel.FileName + ".";
				case BackupRestoreStepKind.RestoreSuccess:
					return "The chosen parts of the restore point " + Path.GetFileName(viewModel.RestoreViewModel.RestorePoint) + " are restored.";
				case BackupRestoreStepKind.BackupFailed:
					// X8 writes eight upper-case hex digits padded with zeros, so an ErrorCode of
					// 5 shows as 0x00000005.
					return string.Format("The backup failed (error 0x{0:X8}).", viewModel.ErrorCode);
				case BackupRestoreStepKind.RestoreFailed:
					return string.Format("The restore failed (error 0x{0:X8}).", viewModel.ErrorCode);
				default:
					return null;
			}
		}
	}
}
