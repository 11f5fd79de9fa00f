using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Wizards.Properties;

namespace Garvanex.Wizards.BackupRestore
{
	/// <summary>
	/// Backs up the server configuration: the product's data folder (without its backups and logs) into one zip file
	/// in the Backups folder. The work runs off the UI thread; its end moves the wizard on to success, back to the
	/// options when cancelled, or to the failed flow.
	/// </summary>
	public class BackupViewModel : ViewModel
	{
		private readonly BackupRestoreViewModel _owner;
		private CancellationTokenSource _cancellation;
		private string _fileName;

		public BackupViewModel(BackupRestoreViewModel owner)
		{
			_owner = owner;
		}

		public static string DataDirectory => Ralsavel.ProgramData.GetDirectory();

		public static string BackupDirectory => Path.Combine(DataDirectory, "Backups");

		public string FileName
		{
			get { return _fileName; }
			set { SetProperty(ref _fileName, value); }
		}

		[NotifyPropertyChanged(false)]
		public int Percent { get; private set; }

		public void Load(bool reload)
		{
			if (reload || FileName == null)
				FileName = Path.Combine(BackupDirectory, string.Format("Configuration {0:yyyy-MM-dd HH-mm-ss}.zip", DateTime.Now));
			Percent = 0;
		}

		public bool CanBackup()
		{
			return !string.IsNullOrWhiteSpace(FileName) && _cancellation == null;
		}

		/// <summary>True when the file does not exist yet or the user agrees to overwrite it.</summary>
		public bool ConfirmOverwrite()
		{
			return !File.Exists(FileName)
				|| DialogUtils.ShowConfirmation(Resources.BackupViewModel_Overwrite_Header, FileName, null, MessageBoxIcon.Question, null, default(CancellationToken)).DialogResult == DialogResult.Yes;
		}

		public void StartBackup()
		{
			var context = SynchronizationContext.Current ?? new SynchronizationContext();
			var cancellation = _cancellation = new CancellationTokenSource();
			var fileName = FileName;
			Percent = 0;
			Task.Run(() => Backup(fileName, cancellation.Token, context), cancellation.Token).ContinueWith(task => context.Post(x =>
			{
				_cancellation = null;
				cancellation.Dispose();
				if (task.IsCanceled || task.Exception?.InnerException is OperationCanceledException)
				{
					File.Delete(fileName);
					Percent = 0;
					_owner.ExecutePreviousCommand();
				}
				else if (task.Exception != null)
				{
					Ralsavel.Diagnostics.Trace.Write(task.Exception.InnerException);
					File.Delete(fileName);
					_owner.ErrorCode = task.Exception.InnerException.HResult;
					_owner.Restart(FlowKind.BackupFailed);
				}
				else
				{
					_owner.ExecuteNextCommand();
				}
			}, null), TaskScheduler.Default);
		}

		public void Cancel()
		{
			_cancellation?.Cancel();
		}

		private void Backup(string fileName, CancellationToken cancellationToken, SynchronizationContext context)
		{
			var root = Path.GetFullPath(DataDirectory);
			var files = Directory.GetFiles(root, "*", SearchOption.AllDirectories).Where(IsBackedUp).ToArray();
			Directory.CreateDirectory(Path.GetDirectoryName(fileName));
			using (var archive = ZipFile.Open(fileName, ZipArchiveMode.Create))
			{
				for (var i = 0; i < files.Length; i++)
				{
					cancellationToken.ThrowIfCancellationRequested();
					archive.CreateEntryFromFile(files[i], files[i].Substring(root.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/'));
					Percent = (i + 1) * 100 / files.Length;
					context.Post(x => _owner.Update(), null);
				}
			}
			Percent = 100;
		}

		/// <summary>Whether a file or folder of the data folder goes into a backup: all but the Backups and Logs folders.</summary>
		public static bool IsBackedUp(string path)
		{
			return !IsWithin(path, BackupDirectory) && !IsWithin(path, Path.Combine(DataDirectory, "Logs"));
		}

		private static bool IsWithin(string path, string directory)
		{
			return (Path.GetFullPath(path) + Path.DirectorySeparatorChar).StartsWith(Path.GetFullPath(directory) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
		}
	}
}
