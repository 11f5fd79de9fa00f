/*
 * Builds the backup options page: a box for the restore point file name above a list of the data
 * folder entries that the backup keeps. BindViewModel binds Next and Cancel, refills the list from
 * disk each time it runs, and binds the file name so that the model gets it on every keystroke.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Wizards.BackupRestore
{
	/// <summary>The backup options page: the parts of the data folder that the backup saves and the restore point file it writes.</summary>
	public class BackupOptionsView : BackupRestorePageView
	{
		private readonly ListBox _parts;
		private readonly GarvanexTextEdit _fileName;

		public BackupOptionsView()
		{
			_header.Text = "Back up the server configuration";
			_parts = new ListBox { Name = "_parts", Dock = DockStyle.Fill };
			_fileName = new GarvanexTextEdit { Name = "_fileName", Dock = DockStyle.Top };
			// AddContent stacks these top-down, so the list docked Fill takes the space below the
			// captions and the name box.
			AddContent(NewLabel("_fileNameCaption", "Restore point file:"), _fileName,
				NewLabel("_partsCaption", "Parts of the data folder to back up (without its Backups and Logs):"), _parts);
		}

		protected override void BindViewModel()
		{
			base.BindViewModel();

			ControlBindings.AddCommandBinding(_next, BackupRestoreViewModel.NextCommand, Bind.Update);
			ControlBindings.AddCommandBinding(_cancel, BackupRestoreViewModel.CancelCommand, Bind.Update);

			var root = BackupViewModel.DataDirectory;
			_parts.Items.Clear();
			// Lists the top-level files and folders that IsBackedUp accepts, by name only, sorted
			// ignoring case; a missing folder leaves the list empty.
			if (Directory.Exists(root))
				_parts.Items.AddRange(Directory.GetFileSystemEntries(root).Where(BackupViewModel.IsBackedUp).Select(Path.GetFileName)
					.OrderBy(x => x, StringComparer.OrdinalIgnoreCase).ToArray<object>());

			// Next follows the file name as it is typed.
			ControlBindings.AddBinding(_fileName, x => x.Text, BackupRestoreViewModel.BackupViewModel, x => x.FileName, dataSourceUpdateMode: DataSourceUpdateMode.OnPropertyChanged);
			// Update runs on each text change, and the unsubscription is registered with
			// ControlBindings alongside the other bindings.
			EventHandler changed = (s, e) => BackupRestoreViewModel.Update();
			_fileName.TextChanged += changed;
			ControlBindings.Register(() => _fileName.TextChanged -= changed);
		}
	}
}
