/*
 * Drives the backup and restore wizard. Every possible page is built once into a lookup keyed by
 * step kind. Each page carries delegates for what runs on entry, when Next, Previous and Cancel
 * are enabled, and what must pass before moving forward. Setting FlowKind copies the pages of one
 * flow, in order, into the inherited _steps list, stopping navigation before the change and
 * starting it again after. The backup and restore work itself is handed to two child view models,
 * which receive this instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Views.Wizards;
using Garvanex.Wizards.Infrastructure.Tools;
using Garvanex.Wizards.Properties;

namespace Garvanex.Wizards.BackupRestore
{
	[SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "<Pending>")]
	public class BackupRestoreViewModel : WizardViewModelBase
	{
		/// <summary>
		/// Filled once in the constructor, and SetFlow only reads from it. A kind missing here
		/// would make SetFlow throw KeyNotFoundException when a flow that needs it is chosen.
		/// </summary>
		private readonly Dictionary<BackupRestoreStepKind, WizardStep> _allSteps;
		private FlowKind _flowKind;

		public BackupRestoreViewModel()
		{
			_allSteps = new Dictionary<BackupRestoreStepKind, WizardStep>();
			Caption = "Backup and restore wizard";

			CreateNavigationCommands(Commands.Previous | Commands.Next | Commands.Cancel | Commands.Exit);

			// Both child view models are created before FlowKind is set and Start runs below,
			// because the step delegates read these properties.
			BackupViewModel = new BackupViewModel(this);

			RestoreViewModel = new RestoreViewModel(this);

			_allSteps.Add(BackupRestoreStepKind.Start, new BackupRestoreWizardStep(BackupRestoreStepKind.Start)
			{
				CanExecuteNextStepDelegate = () => true,
				CanExecuteCancelDelegate = () => true
			});

			// Backup settings are loaded again each time this page is entered. Next follows
			// CanBackup, and ConfirmOverwrite runs as the OnForward check before the wizard moves
			// on.
			_allSteps.Add(BackupRestoreStepKind.BackupOptions, new BackupRestoreWizardStep(BackupRestoreStepKind.BackupOptions)
			{
				EnterDelegate = x =>
				{ BackupViewModel.Load(false); },
				CanExecuteNextStepDelegate = () => BackupViewModel.CanBackup(),
				CanExecutePreviousStepDelegate = () => true,
				CanExecuteCancelDelegate = () => true,
				OnForward = () => BackupViewModel.ConfirmOverwrite(),
				IsIndexed = true,
				IndexGroup = 1
			});

			// Entering this page starts the backup, and Cancel is routed to
			// BackupViewModel.Cancel. No Next or Previous delegate is set here.
			_allSteps.Add(BackupRestoreStepKind.BackupProgress, new BackupRestoreWizardStep(BackupRestoreStepKind.BackupProgress)
			{
				EnterDelegate = x => { BackupViewModel.StartBackup(); },
				CancelDelegate = () => BackupViewModel.Cancel(),
				CanExecuteCancelDelegate = () => true
			});

			_allSteps.Add(BackupRestoreStepKind.BackupSuccess, new BackupRestoreWizardStep(BackupRestoreStepKind.BackupSuccess));

			// Restore pages split the indexed sequence into groups 1, 2 and 3, with the optional
			// RestoreOptions2 page in group 3.
			_allSteps.Add(BackupRestoreStepKind.RestorePoints, new BackupRestoreWizardStep(BackupRestoreStepKind.RestorePoints)
			{
				EnterDelegate = x =>
				{ RestoreViewModel.Load1(false); },
				CanExecuteNextStepDelegate = () => RestoreViewModel.CanRestore1(),
				CanExecutePreviousStepDelegate = () => true,
				CanExecuteCancelDelegate = () => true,
				IsIndexed = true,
				IndexGroup = 1
			});

			// The OnForward check looks at the page after this one. If that page is
			// RestoreOptions2, the server check is left to that page; otherwise CheckServer runs
			// here. For example, in a restore flow without RestoreOptions2 the next page is
			// RestoreProgress, so CheckServer runs. RestoreOptions is never last in its flow, so
			// the index + 1 lookup stays in range.
			_allSteps.Add(BackupRestoreStepKind.RestoreOptions, new BackupRestoreWizardStep(BackupRestoreStepKind.RestoreOptions)
			{
				EnterDelegate = x =>
				{ RestoreViewModel.Load2(); },
				CanExecuteNextStepDelegate = () => RestoreViewModel.CanRestore2(),
				CanExecutePreviousStepDelegate = () => true,
				CanExecuteCancelDelegate = () => true,
				IsIndexed = true,
				IndexGroup = 2,
                OnForward = () => Equals(_steps[CurrentStepIndex + 1].ViewKind, BackupRestoreStepKind.RestoreOptions2) || ServerHelpers.CheckServer()
			});
			// The && operator short-circuits, so the server is checked only after the user answers
			// Yes to the warning.
			_allSteps.Add(BackupRestoreStepKind.RestoreOptions2, new BackupRestoreWizardStep(BackupRestoreStepKind.RestoreOptions2)
			{
				CanExecuteNextStepDelegate = () => true,
				CanExecutePreviousStepDelegate = () => true,
				CanExecuteCancelDelegate = () => true,
				IsIndexed = true,
				IndexGroup = 3,
				OnForward = () => ShowRestoreWarning() && ServerHelpers.CheckServer()
			});

			// Entering this page starts the restore. Unlike BackupProgress, no cancel delegates
			// are set here.
			_allSteps.Add(BackupRestoreStepKind.RestoreProgress, new BackupRestoreWizardStep(BackupRestoreStepKind.RestoreProgress)
			{
				EnterDelegate = x => { RestoreViewModel.StartRestore(); }
			});

			_allSteps.Add(BackupRestoreStepKind.RestoreSuccess, new BackupRestoreWizardStep(BackupRestoreStepKind.RestoreSuccess));

			// Each failure page forms a one-page flow of its own in SetFlow.
			_allSteps.Add(BackupRestoreStepKind.BackupFailed, new BackupRestoreWizardStep(BackupRestoreStepKind.BackupFailed));

			_allSteps.Add(BackupRestoreStepKind.RestoreFailed, new BackupRestoreWizardStep(BackupRestoreStepKind.RestoreFailed));

			RegisterCommand(RestartCommand = new HardCommand(ExecuteRestartCommand, CanExecuteRestartCommand));

			// The assignment goes through the property setter, so SetFlow builds the backup
			// sequence. If _flowKind already equals Backup, the setter returns early and builds
			// nothing.
			FlowKind = FlowKind.Backup;

			Start();
		}

		public BackupViewModel BackupViewModel { get; }

		[NotifyPropertyChanged(false)]
		public int ErrorCode { get; set; }

		public FlowKind FlowKind
		{
			get => _flowKind;
			set
			{
				// Returning early on an unchanged value avoids stopping the wizard and rebuilding
				// the step list.
				if (_flowKind == value)
				{
					return;
				}

				// SetFlow runs before the backing field changes, so the new step list is already
				// in place when SetProperty raises the change.
				using (new UpdateManager(this))
				{
					SetFlow(value);

					SetProperty(ref _flowKind, value);
				}
			}
		}

		/// <summary>
		/// Reports the progress of the active child view model; failure flows give 0. For example,
		/// in the Restore flow with RestoreViewModel.Percent at 40, this returns 40.
		/// </summary>
		[NotifyPropertyChanged(false)]
		public int Percent => _flowKind == FlowKind.Backup
								  ? BackupViewModel.Percent
								  : _flowKind == FlowKind.Restore
									  ? RestoreViewModel.Percent
									  : 0;

		public ICommand RestartCommand { get; }

		public RestoreViewModel RestoreViewModel { get; }

		/// <summary>
		/// Updates are suspended across the flow switch and the restart. The finally block resumes
		/// them even if SetFlow throws. If flowKind equals the current flow, the setter does
		/// nothing, so only the Start check below applies.
		/// </summary>
		public void Restart(FlowKind flowKind)
		{
			SuspendUpdates();

			try
			{
				FlowKind = flowKind;

				// A null CurrentStep makes Equals return false, so Start is also called in that
				// case.
				if (!Equals(CurrentStep?.ViewKind, BackupRestoreStepKind.Start))
				{
					Start();
				}
			}
			finally
			{
				ResumeUpdates(true);
			}
		}

		private bool CanExecuteRestartCommand()
		{
			return true;
		}

        private void ExecuteRestartCommand()
		{
			Restart(FlowKind.Backup);
		}

		/// <summary>
		/// Stops the wizard, refills _steps with the pages for kind in order, then starts it again.
		/// Backup and restore flows begin with the Start page, while each failure flow holds only
		/// its failure page. An unknown kind throws after Stop and Clear have run, which leaves the
		/// step list empty.
		/// </summary>
		private void SetFlow(FlowKind kind)
		{
			Stop();

			_steps.Clear();

			switch (kind)
			{
				case FlowKind.Backup:
					_steps.Add(_allSteps[BackupRestoreStepKind.Start]);
					_steps.Add(_allSteps[BackupRestoreStepKind.BackupOptions]);
					_steps.Add(_allSteps[BackupRestoreStepKind.BackupProgress]);
					_steps.Add(_allSteps[BackupRestoreStepKind.BackupSuccess]);
					break;
				case FlowKind.Restore:
					_steps.Add(_allSteps[BackupRestoreStepKind.Start]);
					_steps.Add(_allSteps[BackupRestoreStepKind.RestorePoints]);
					_steps.Add(_allSteps[BackupRestoreStepKind.RestoreOptions]);
					// RestoreOptions2 is added only when the server product type cast to int
					// equals 865. The OnForward check on RestoreOptions looks for this page.
					if ((int)InformationHelper.GetServerProductType() == 865)
					{
						_steps.Add(_allSteps[BackupRestoreStepKind.RestoreOptions2]);
					}
					_steps.Add(_allSteps[BackupRestoreStepKind.RestoreProgress]);
					_steps.Add(_allSteps[BackupRestoreStepKind.RestoreSuccess]);
					break;
				case FlowKind.BackupFailed:
					_steps.Add(_allSteps[BackupRestoreStepKind.BackupFailed]);
					break;
				case FlowKind.RestoreFailed:
					_steps.Add(_allSteps[BackupRestoreStepKind.RestoreFailed]);
					break;

				default:
					throw new ArgumentOutOfRangeException();
			}

			Start();
		}

		/// <summary>
		/// Returns true only when the user picks Yes; any other dialog result counts as a refusal.
		/// </summary>
		private bool ShowRestoreWarning()
		{
			return DialogUtils.ShowConfirmation(Resources.RestoreViewModel_Warn_Header, Resources.RestoreViewModel_Warn_Text, Resources.RestoreViewModel_Confirmation,
				MessageBoxIcon.Exclamation, null, default(CancellationToken)).DialogResult == DialogResult.Yes;
		}
	}
}
