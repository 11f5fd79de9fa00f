/*
 * Drives a multi-page archive backup wizard. The private constructor builds every page once in a
 * dictionary. SetFlow copies the pages of one flow (Backup, Continue, Failed or Completed) into
 * the base class's step list and starts it. The session-based constructor picks Continue for a
 * restored session and Backup otherwise. Errors, user cancels and close requests all end by
 * switching flows through SetFlow, while FlowKind keeps the flow that was last chosen, so Restart
 * can run it again.
 */
using System;
using System.Collections.Generic;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Views.Wizards;
using Garvanex.ArchiveBackupWizard.Properties;
using CentralServer;

namespace Garvanex.ArchiveBackupWizard
{
    public class ArchiveBackupViewModel : WizardViewModelBase
    {
        /// <summary>
        /// Holds every page, keyed by kind, for the lifetime of the view model; flows reuse these
        /// instances instead of creating new ones.
        /// </summary>
        private readonly Dictionary<ArchiveBackupStepKind, WizardStep> _allSteps;

        /// <summary>
        /// Stays null when the wizard is built from an exception, which is what RestartCommand's
        /// can-execute test checks.
        /// </summary>
        public readonly ArchiveBackupSession Session;
        /// <summary>
        /// The flow last chosen through FlowKind; Fail and UserCancel do not change it, so it still
        /// names the flow that failed.
        /// </summary>
        private ArchiveBackupFlowKind _archiveBackupFlowKind;
        /// <summary>
        /// The flow whose pages are currently in _steps; SetFlow compares against this one, not
        /// against FlowKind.
        /// </summary>
        private ArchiveBackupFlowKind _kind;

        /// <summary>
        /// These page models are created only by the session constructor; the step delegates read
        /// them lazily, so building the steps first is fine.
        /// </summary>
        public ChannelSelectionViewModel ChannelSelection { get; private set; }
        public StatisticProgressViewModel StatiscticsProgress { get; private set; }
        public TrackSelectionViewModel TrackSelection { get; private set; }
        public DownloadProgressViewModel DownloadProgress { get; private set; }
        public FinishOptionViewModel FinishOptions { get; private set; }
        public CompletedViewModel Completed { get; private set; }
        public ICommand RestartCommand { get; private set; }

        [NotifyPropertyChanged(false)]
        public ArchiveBackupFlowKind FlowKind
        {
            get { return _archiveBackupFlowKind; }
            set
            {
                // Setting the same value again does nothing, so the flow is not rebuilt or
                // restarted.
                if (_archiveBackupFlowKind == value) return;
                SetFlow(value);
                SetField2(ref _archiveBackupFlowKind, value);
                Start();
            }
        }

        [NotifyPropertyChanged(false)]
        public int ErrorCode { get; private set; }

        [NotifyPropertyChanged(false)]
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Builds a wizard that opens straight on the failed page with the exception's code and
        /// message; it has no session or page models.
        /// </summary>
        public ArchiveBackupViewModel(Exception exception)
            : this()
        {
            Fail(exception);
            Start();
        }

        public ArchiveBackupViewModel(ArchiveBackupSession session)
            : this()
        {
            Session = session;
            // Any session update refreshes the wizard's state through UpdateState.
            session.Updated += (sender, args) => UpdateState();

            ChannelSelection = new ChannelSelectionViewModel(this);
            StatiscticsProgress = new StatisticProgressViewModel(this);
            TrackSelection = new TrackSelectionViewModel(this);
            DownloadProgress = new DownloadProgressViewModel(this);
            FinishOptions = new FinishOptionViewModel(this);
            Completed = new CompletedViewModel(this);
            
            // Flow
            if (Session.Restored)
            {
                // A restored session skips channel and track selection: the Continue flow has only
                // the download and finish pages.
                FlowKind = ArchiveBackupFlowKind.Continue;
            }
            else
            {
                FlowKind = ArchiveBackupFlowKind.Backup;
            }

            Start();
        }

        private ArchiveBackupViewModel()
        {
            _allSteps = new Dictionary<ArchiveBackupStepKind, WizardStep>();
            Caption = Resources.ArchiveBackupViewModel_Caption;

            // Indexed pages carry IndexGroup 1 to 4 in wizard order; FinishOptions, Completed and
            // Failed are left unindexed.
            _allSteps.Add(ArchiveBackupStepKind.ChannelSelection, new ArchiveBackupWizardStep(ArchiveBackupStepKind.ChannelSelection)
            {
                CanExecuteNextStepDelegate = () => ChannelSelection.CanGoForward(),
                CanExecuteCancelDelegate = () => true,
                IsIndexed = true,
                IndexGroup = 1,
                OnForward = () => ChannelSelection.Save(),
                Commands = WizardViewModelBase.Commands.Next | WizardViewModelBase.Commands.Cancel
            });

            _allSteps.Add(ArchiveBackupStepKind.StatisticsProgress, new ArchiveBackupWizardStep(ArchiveBackupStepKind.StatisticsProgress)
            {
                CanExecuteNextStepDelegate = () => StatiscticsProgress.CanGoForward(),
                CanExecuteCancelDelegate = () => true,
                CanExecutePreviousStepDelegate = () => true,
                EnterDelegate = x => RequestStatistics(x),
                CancelDelegate = ExecutePreviousCommand,
                IsIndexed = true,
                IndexGroup = 2,
                OnExit = () => StatiscticsProgress.Exit(),
                Commands = WizardViewModelBase.Commands.Next | WizardViewModelBase.Commands.Previous | WizardViewModelBase.Commands.Cancel
            });

            _allSteps.Add(ArchiveBackupStepKind.TrackSelection, new ArchiveBackupWizardStep(ArchiveBackupStepKind.TrackSelection)
            {
                CanExecuteNextStepDelegate = () => TrackSelection.CanGoForward(),
                CanExecuteCancelDelegate = () => true,
                CanExecutePreviousStepDelegate = () => true,
                EnterDelegate = x => TrackSelection.Enter(),
                IsIndexed = true,
                IndexGroup = 3,
                OnForward = () => TrackSelection.Save(),
                OnExit = () => TrackSelection.Exit(),
                Commands = WizardViewModelBase.Commands.Next | WizardViewModelBase.Commands.Previous | WizardViewModelBase.Commands.Cancel
            });

            // Tag is set only on this page, and OnRequestClose uses it to recognise a running
            // download; Cancel is the only command shown here.
            _allSteps.Add(ArchiveBackupStepKind.DownloadProgress, new ArchiveBackupWizardStep(ArchiveBackupStepKind.DownloadProgress)
            {
                Tag = ArchiveBackupStepKind.DownloadProgress,
                CanExecuteNextStepDelegate = () => false,
                CanExecuteCancelDelegate = () => true,
                CanExecutePreviousStepDelegate = () => false,
                CanExecuteExitDelegate = () => false,
                EnterDelegate = x => Download(x),
                CancelDelegate = CancelDownload,
                OnExit = () => DownloadProgress.Exit(),
                IsIndexed = true,
                IndexGroup = 4,
                Commands = WizardViewModelBase.Commands.Cancel
            });

            // Cancel goes back one page here, as on the statistics page.
            _allSteps.Add(ArchiveBackupStepKind.FinishOptions, new ArchiveBackupWizardStep(ArchiveBackupStepKind.FinishOptions)
            {
                CanExecuteNextStepDelegate = () => false,
                CanExecuteCancelDelegate = () => true,
                CanExecutePreviousStepDelegate = () => true,
                CanExecuteExitDelegate = () => false,
                CancelDelegate = ExecutePreviousCommand,
                IsIndexed = false,
                Commands = WizardViewModelBase.Commands.Next | WizardViewModelBase.Commands.Cancel
            });

            _allSteps.Add(ArchiveBackupStepKind.Completed, new ArchiveBackupWizardStep(ArchiveBackupStepKind.Completed)
            {
                CanExecutePreviousStepDelegate = () => false,
                IsIndexed = false,
                Commands = WizardViewModelBase.Commands.Exit
            });

            _allSteps.Add(ArchiveBackupStepKind.Failed, new ArchiveBackupWizardStep(ArchiveBackupStepKind.Failed)
            {
                CanExecutePreviousStepDelegate = () => false,
                IsIndexed = false,
                Commands = WizardViewModelBase.Commands.Exit
            });

            StepError += ArchiveBackupViewModel_StepError;
            CreateNavigationCommands(WizardViewModelBase.Commands.Next | WizardViewModelBase.Commands.Previous | WizardViewModelBase.Commands.Cancel | WizardViewModelBase.Commands.Exit);
            // Restart on the failed page runs the flow that failed again from its first page; a
            // wizard that failed before it had a session has nothing to restart.
            RegisterCommand(RestartCommand = new HardCommand(() => SetFlow(FlowKind), () => Session != null));
        }

        private void ArchiveBackupViewModel_StepError(object sender, StepErrorEventArgs e)
        {
            Ralsavel.Diagnostics.Trace.Write("");

            // Errors raised while moving forward are marked handled and ignored; errors at any
            // other stage switch the wizard to the Failed flow.
            if (e.Stage.HasFlag(Stage.Forward))
            {
                e.Handled = true;
                return;
            }
            Fail(e.Exception);
            e.Handled = true;
        }

        public void Fail(Exception e)
        {
            // A CSException gets its text from CSException.GetErrorMessage using its HResult; any
            // other exception keeps its own Message.
            Fail(e.HResult, e is CSException ? CSException.GetErrorMessage(e.HResult) : e.Message);
        }

        public void Fail(int hResult)
        {
            Fail(hResult, CSException.GetErrorMessage(hResult));
        }

        private void Fail(int hResult, string message)
        {
            Ralsavel.Diagnostics.Trace.Write(string.Format("Fail {0} {1}", hResult, message));

            ErrorCode = hResult;
            ErrorMessage = message;
            // Only _kind changes here, so FlowKind still holds the flow that failed and
            // RestartCommand can rerun it.
            SetFlow(ArchiveBackupFlowKind.Failed);
        }

        protected override void OnRequestClose(ClosingEventArgs e)
        {
            Ralsavel.Diagnostics.Trace.Write("");

            // If Exit is allowed, the close goes ahead untouched.
            if (CanExecuteExitCommand()) return;

            // Closing during a download that CanCancel reports false for cancels the whole backup
            // and keeps the window open.
            if (CurrentStep.Tag != null && CurrentStep.Tag.Equals(ArchiveBackupStepKind.DownloadProgress) && DownloadProgress.CanCancel == false)
            {
                UserCancel();
                e.Cancel = true;
                return;
            }

            // In flows that contain FinishOptions (Backup, Continue), closing is turned into a
            // jump to that page. In the Failed and Completed flows the index is -1, so the close
            // proceeds.
            var idx = CollectionHelpers.IndexOfFirst(Steps, x => x == _allSteps[ArchiveBackupStepKind.FinishOptions]);
            if (idx < 0) return;

            e.Cancel = true;
            GoToStep(idx);
        }

        private void RequestStatistics(int step)
        {
            Ralsavel.Diagnostics.Trace.Write("");
            // A passed index above CurrentStepIndex sends the wizard straight to ChannelSelection
            // instead of re-entering statistics. Example in the Backup flow: step 2 while
            // CurrentStepIndex is 1 gives GoToStep(0).
            if (step > CurrentStepIndex)
            {
                GoToStep(CollectionHelpers.IndexOfFirst(Steps, x => x == _allSteps[ArchiveBackupStepKind.ChannelSelection]));
                return;
            }
            StatiscticsProgress.Enter();
        }

        private void Download(int step)
        {
            Ralsavel.Diagnostics.Trace.Write(string.Format("Download {0}", step));

            DownloadProgress.Enter();

            // A passed index above the current one, or a restored session, resumes the download
            // with Continue; otherwise Start begins a new one. In the Continue flow this page is
            // index 0.
            if (step > CurrentStepIndex || Session.Restored)
            {
                DownloadProgress.Continue();
            }
            else
            {
                DownloadProgress.Start();
            }
        }

        public bool SaveSession()
        {
            Ralsavel.Diagnostics.Trace.Write("");
            // Returns whatever Session.SaveTask reports.
            return Session.SaveTask();
        }

        public void CancelDownload()
        {
            Ralsavel.Diagnostics.Trace.Write("");
            // When DownloadProgress reports CanCancel, Cancel just advances; FinishOptions follows
            // the download page in both the Backup and Continue flows. Otherwise the backup is
            // cancelled outright.
            if (DownloadProgress.CanCancel)
            {
                ExecuteNextCommand();
            }
            else
            {
                UserCancel();
            }
        }

        public void UserCancel()
        {
            Ralsavel.Diagnostics.Trace.Write("");

            Completed.SetCancelled();
            // The Completed page is shown before the cleanup runs, so a cleanup exception replaces
            // it with the Failed page through Fail.
            SetFlow(ArchiveBackupFlowKind.Completed);
            
            ArchiveBackupSession.RemoveTask();

            // Cleanup all previously backuped in folder files
            try
            {
                Utils.CleanupFolder(Session.ExportFolder);
            }
            catch (Exception e)
            {
                Fail(e);
            }
        }

        public void SetFlow(ArchiveBackupFlowKind kind)
        {
            Ralsavel.Diagnostics.Trace.Write(string.Format("SetFlow {0} (was {1})", kind, _kind));

            // Asking for the flow already loaded keeps the same page list and only calls Start
            // again.
            if (_kind == kind)
            {
                Start();
                return;
            }

            Stop();

            // _steps is the base class's page list; it is refilled in flow order, so the first
            // page added is the first page shown.
            _steps.Clear();

            switch (kind)
            {
                case ArchiveBackupFlowKind.Backup:
                    _steps.Add(_allSteps[ArchiveBackupStepKind.ChannelSelection]);
                    _steps.Add(_allSteps[ArchiveBackupStepKind.StatisticsProgress]);
                    _steps.Add(_allSteps[ArchiveBackupStepKind.TrackSelection]);
                    _steps.Add(_allSteps[ArchiveBackupStepKind.DownloadProgress]);
                    _steps.Add(_allSteps[ArchiveBackupStepKind.FinishOptions]);
                    break;
                case ArchiveBackupFlowKind.Continue:
                    _steps.Add(_allSteps[ArchiveBackupStepKind.DownloadProgress]);
                    _steps.Add(_allSteps[ArchiveBackupStepKind.FinishOptions]);
                    break;
                case ArchiveBackupFlowKind.Failed:
                    _steps.Add(_allSteps[ArchiveBackupStepKind.Failed]);
                    break;
                case ArchiveBackupFlowKind.Completed:
                    _steps.Add(_allSteps[ArchiveBackupStepKind.Completed]);
                    break;
                default:
                    // Any other kind throws, and _kind keeps its previous value.
                    throw new ArgumentOutOfRangeException();
            }

            // Example: after a Backup failure _kind is Failed and FlowKind is Backup, so Restart's
            // SetFlow(Backup) rebuilds the five Backup pages and starts again.
            _kind = kind;
            Start();
        }
    }
}
