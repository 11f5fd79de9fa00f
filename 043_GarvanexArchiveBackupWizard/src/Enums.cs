/*
 * Defines the enumerations for the archive backup wizard's flow outcomes, steps, finish choices,
 * item kinds, track status, portable player architectures and task kinds. A View attribute binds
 * each wizard step to its page view type.
 */
namespace Garvanex.ArchiveBackupWizard
{
	using System.ComponentModel.DataAnnotations;
	using Garvanex.Infrastructure.Bindings;

	public enum ArchiveBackupFlowKind
	{
		Unknown = 0,
		Backup = 1,
		Failed = 2,
		Completed = 3,
		Continue = 4,
	}

	public enum ArchiveBackupStepKind
	{
		/// <summary>
		/// Only the first three steps set Cache = true on their View attribute; the later steps
		/// leave it unset.
		/// </summary>
		[View(typeof(ChannelSelectionPageView), Cache = true)]ChannelSelection = 0,
		[View(typeof(StatisticsProgressPageView), Cache = true)]
		StatisticsProgress = 1,
		[View(typeof(TrackSelectionPageView), Cache = true)]TrackSelection = 2,
		[View(typeof(DownloadProgressPageView))]DownloadProgress = 3,
		[View(typeof(FinishOptionPageView))]FinishOptions = 4,
		[View(typeof(CompletedPageView))]Completed = 5,
		[View(typeof(FailedPageView))]Failed = 6,
	}

	public enum FinishOption
	{
		Continue = 0,
		SaveSession = 1,
		SaveFiles = 2,
		Cleanup = 3,
	}

	public enum ItemType
	{
		VisualGroup = 0,
		Channel = 1,
		Track = 2,
		Stream = 3,
		File = 4
	}

	public enum TrackStatus
	{
		/// <summary>
		/// With ResourceType set, the display name is read from the Resources property named by
		/// Name.
		/// </summary>
		[Display(
			ResourceType = typeof(Properties.Resources), 
			Name = "TrackStatus_None")]
		None = 0,

		[Display(
			ResourceType = typeof(Properties.Resources), 
			Name = "TrackStatus_InProgress")]
		InProgress = 1,

		[Display(
			ResourceType = typeof(Properties.Resources), 
			Name = "TrackStatus_Completed")]
		Completed = 2
	}

	/// <summary>
	/// With Flags, X86X64 (0x03) equals X64 (0x01) OR X86 (0x02), so it carries both bits.
	/// </summary>
	[System.Flags]
	public enum PortablePlayerOption
	{
		None = 0,
		X64 = 0x01,
		X86 = 0x02,
		X86X64 = 0x03
	}

	public enum TaskKind
	{
		None = 0,
		Session = 1,
		CopyPortablePlayer = 2,
	}
}
