using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Wizards.BackupRestore
{
	/// <summary>
	/// The pages of the backup and restore wizard, each with the view that shows it.
	/// </summary>
	public enum BackupRestoreStepKind
	{
		[View(typeof(BackupRestoreStartView), Cache = true)]
		Start,
		[View(typeof(BackupOptionsView))]
		BackupOptions,
		[View(typeof(BackupRestoreProgressView))]
		BackupProgress,
		[View(typeof(BackupRestoreResultView))]
		BackupSuccess,
		[View(typeof(BackupRestoreResultView))]
		BackupFailed,
		[View(typeof(RestorePointsView))]
		RestorePoints,
		[View(typeof(RestoreOptionsView))]
		RestoreOptions,
		[View(typeof(RestoreWarningView))]
		RestoreOptions2,
		[View(typeof(BackupRestoreProgressView))]
		RestoreProgress,
		[View(typeof(BackupRestoreResultView))]
		RestoreSuccess,
		[View(typeof(BackupRestoreResultView))]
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
