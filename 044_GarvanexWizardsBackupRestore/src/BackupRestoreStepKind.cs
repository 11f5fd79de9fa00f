using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Wizards.BackupRestore
{
	/// <summary>
	/// The pages of the backup and restore wizard. Only the start page's view is in this assembly; the other pages'
	/// views are not part of the repository.
	/// </summary>
	public enum BackupRestoreStepKind
	{
		[View(typeof(BackupRestoreStartView), Cache = true)]
		Start,
		BackupOptions,
		BackupProgress,
		BackupSuccess,
		BackupFailed,
		RestorePoints,
		RestoreOptions,
		RestoreOptions2,
		RestoreProgress,
		RestoreSuccess,
		RestoreFailed
	}

	/// <summary>
	/// The wizard's flows. None is the state before the constructor chooses the first flow, so that choosing Backup
	/// builds its steps.
	/// </summary>
	public enum FlowKind
	{
		None,
		Backup,
		Restore,
		BackupFailed,
		RestoreFailed
	}
}
