using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Wizards.BackupRestore
{
	/// <summary>One part of a restore point: a top-level folder or file of the backup, restored when selected.</summary>
	public class RestoreItem
	{
		public string Name { get; set; }

		public bool IsSelected { get; set; }
	}

	/// <summary>
	/// Restores the server configuration from a restore point (a backup zip in the Backups folder): first the point is
	/// chosen, then the parts of it to restore; the work runs off the UI thread and its end moves the wizard on to
	/// success or to the failed flow.
	/// </summary>
	public class RestoreViewModel : ViewModel
	{
		private readonly BackupRestoreViewModel _owner;
		private string _restorePoint;

		public RestoreViewModel(BackupRestoreViewModel owner)
		{
			_owner = owner;
			RestorePoints = new BindingList<string>();
			RestoreItems = new BindingList<RestoreItem>();
		}

		public BindingList<string> RestorePoints { get; private set; }

		public BindingList<RestoreItem> RestoreItems { get; private set; }

		public string RestorePoint
		{
			get { return _restorePoint; }
			set { SetProperty(ref _restorePoint, value); }
		}

		[NotifyPropertyChanged(false)]
		public int Percent { get; private set; }

		/// <summary>Lists the restore points, newest first, and keeps the chosen one if it is still there.</summary>
		public void Load1(bool reload)
		{
			RestorePoints.Clear();
			if (Directory.Exists(BackupViewModel.BackupDirectory))
			{
				foreach (var file in new DirectoryInfo(BackupViewModel.BackupDirectory).GetFiles("*.zip").OrderByDescending(x => x.LastWriteTimeUtc))
					RestorePoints.Add(file.FullName);
			}
			if (reload || !RestorePoints.Contains(RestorePoint))
				RestorePoint = RestorePoints.FirstOrDefault();
			Percent = 0;
		}

		public bool CanRestore1()
		{
			return RestorePoint != null && File.Exists(RestorePoint);
		}

		/// <summary>Lists the parts of the chosen restore point, all selected.</summary>
		public void Load2()
		{
			RestoreItems.Clear();
			using (var archive = ZipFile.OpenRead(RestorePoint))
			{
				foreach (var name in archive.Entries.Select(x => x.FullName.Split('/')[0]).Distinct())
					RestoreItems.Add(new RestoreItem { Name = name, IsSelected = true });
			}
		}

		public bool CanRestore2()
		{
			return RestoreItems.Any(x => x.IsSelected);
		}

		public void StartRestore()
		{
			var context = SynchronizationContext.Current ?? new SynchronizationContext();
			var restorePoint = RestorePoint;
			var parts = RestoreItems.Where(x => x.IsSelected).Select(x => x.Name).ToArray();
			Percent = 0;
			Task.Run(() => Restore(restorePoint, parts, context)).ContinueWith(task => context.Post(x =>
			{
				if (task.Exception != null)
				{
					Ralsavel.Diagnostics.Trace.Write(task.Exception.InnerException);
					_owner.ErrorCode = task.Exception.InnerException.HResult;
					_owner.Restart(FlowKind.RestoreFailed);
				}
				else
				{
					_owner.ExecuteNextCommand();
				}
			}, null), TaskScheduler.Default);
		}

		private void Restore(string restorePoint, string[] parts, SynchronizationContext context)
		{
			var root = Path.GetFullPath(BackupViewModel.DataDirectory);
			using (var archive = ZipFile.OpenRead(restorePoint))
			{
				var entries = archive.Entries.Where(x => parts.Contains(x.FullName.Split('/')[0]) && x.Name.Length > 0).ToArray();
				for (var i = 0; i < entries.Length; i++)
				{
					var target = Path.GetFullPath(Path.Combine(root, entries[i].FullName));
					if (!target.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
						throw new InvalidDataException("The restore point names a file outside the data folder: " + entries[i].FullName);
					Directory.CreateDirectory(Path.GetDirectoryName(target));
					entries[i].ExtractToFile(target, true);
					Percent = (i + 1) * 100 / entries.Length;
					context.Post(x => _owner.Update(), null);
				}
			}
			Percent = 100;
		}
	}
}
