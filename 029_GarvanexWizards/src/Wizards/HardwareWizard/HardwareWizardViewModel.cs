/*
 * Lets the user review the machine's GPU adapters, choose which ones decode video (including
 * H.265) and which one renders, run a hardware test and save the result as JSON under the
 * program-data directory. The constructor registers the commands and step definitions, loads or
 * initializes the configuration through ConfigurationManager, fills GpuTable from the adapter data
 * and then calls Start. A test may first close a running client process, then runs
 * ConfigurationManager.Test on a background task while handler events are posted back to the
 * captured SynchronizationContext, and finally merges the tested configuration. IsTesting and
 * _testCancellationTokenSource tie the test, cancel and close paths together, and ApplySelection
 * copies the UI choices into the manager before every change check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Tools;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Views;
using Garvanex.Views.Wizards;
using DirectX.Performance;
using Ralsavel.Diagnostics;
using Newtonsoft.Json;
using Garvanex.Wizards.Properties;
using SynchronizationContext = System.Threading.SynchronizationContext;

namespace Garvanex.Wizards.Wizards.HardwareWizard
{
    /// <summary>
    /// Wizard view model for GPU setup: each step definition is stored in _allSteps by kind, but
    /// only the steps added to _steps make up the sequence the user sees.
    /// </summary>
    public class HardwareWizardViewModel: WizardViewModelBase
    {
        #region Public Instance Constructors
        public HardwareWizardViewModel()
        {
            // The log model is created first because HasLog and the test's LineLogged handler both
            // read it.
            LogViewModel = new LogViewModel();
            _elevated = true;
            // Initialize runs later in the constructor and either loads the config file or
            // initializes again.
            _configurationManager.Initialize();
            GpuTable = new GpuTable();
            RenderingDevicesInterfaceIds = new BindingList<string>();
            // Any add, remove or item change in the table re-evaluates command and step
            // availability through Update.
            GpuTable.Items.ListChanged += (sender, e) => Update();

            // Each command pairs an execute method with its can-execute predicate.
            CommandViewModel.SetCommand(this, x => x.ApplyCommand, new HardCommand(ExecuteApplyCommand, CanExecuteApplyCommand));
            CommandViewModel.SetCommand(this, x => x.ElevateCommand, new HardCommand(ExecuteElevateCommand, CanExecuteElevateCommand));
            CommandViewModel.SetCommand(this, x => x.TestGpuCommand, new HardCommand(ExecuteTestGpuCommand, CanExecuteTestGpuCommand));
            CommandViewModel.SetCommand(this, x => x.ShowLogCommand, new HardCommand(ExecuteShowLogCommand, CanExecuteShowLogCommand));

            this.Caption = "[ProductNameMonitor] GPU Configuration Wizard".ToUi();

            // Read-only path offering Next and Finish; it is shown only when _elevated is false.
            _allSteps.Add
            (
                HardwareWizardStepKind.View,
                new WizardStep
                {
                    ViewKind = HardwareWizardStepKind.View,
                    Commands = Commands.ExecuteNextStep | Commands.ExecuteFinish
                }
            );

            // Next is allowed only when elevated; Cancel goes through OnCancel with no token, so a
            // confirmation appears only when the selection differs from the loaded configuration.
            _allSteps.Add
            (
                HardwareWizardStepKind.Manage,
                new WizardStep
                {
                    ViewKind = HardwareWizardStepKind.Manage,
                    CanExecuteNextStepDelegate = () => _elevated,
                    CanExecuteCancelDelegate = () => true,
                    OnCancel = () => OnCancel(CancellationToken.None),
                    Commands = Commands.ExecuteNextStep | Commands.ExecuteCancel
                }
            );

            // Cancel here steps back instead of closing, and Next needs at least one row marked
            // IsTesting so the test has an adapter to run.
            _allSteps.Add
            (
                HardwareWizardStepKind.Test,
                new WizardStep
                {
                    ViewKind = HardwareWizardStepKind.Test,
                    CanExecuteCancelDelegate = () => true,
                    CancelDelegate = ExecutePreviousCommand,
                    CanExecuteNextStepDelegate = () => GpuTable.Items.Any(x => x.IsTesting),
                    Commands = Commands.ExecuteNextStep | Commands.ExecuteCancel
                }
            );

            // Entering this step starts the test; Cancel is the only command offered.
            _allSteps.Add
            (
                HardwareWizardStepKind.TestProgress,
                new WizardStep
                {
                    ViewKind = HardwareWizardStepKind.TestProgress,
                    CanExecuteCancelDelegate = () => true,
                    CancelDelegate = async () =>
                    {
                        // Only while a test runs is the interrupt confirmation posted to the
                        // current context, and only a Yes answer cancels the token source;
                        // otherwise Cancel does nothing on this step.
                        if (IsTesting && await SynchronizationContext.Current.PostAsync(() =>
                                (DialogResult)DialogUtils.ShowConfirmation(
                                    Resources.HardwareWizardViewModel_InterruptTest_Question,
                                    Resources.HardwareWizardViewModel_InterruptTest_Info, Garvanex.Properties.Resources.Dialog_Caption_Confirmation,
                                    MessageBoxIcon.Question, null, _messageCancellationToken) == DialogResult.Yes))
                            CancelTest();
                    },
                    EnterDelegate = x => ExecuteTestGpuCommand(),
                    Commands = Commands.ExecuteCancel
                }
            );

            StepError += ArchiveBackupViewModel_StepError;
            // Navigation commands are created for all four actions; each step's Commands flags
            // decide which of them it shows.
            CreateNavigationCommands(Commands.ExecuteNextStep | Commands.ExecutePreviousStep | Commands.ExecuteCancel | Commands.ExecuteFinish);

            // _elevated picks the sequence: the single View step, or Manage, Test and TestProgress
            // in that order.
            if (!_elevated)
            {
                _steps.Add(_allSteps[HardwareWizardStepKind.View]);
            }
            else
            {
                _steps.Add(_allSteps[HardwareWizardStepKind.Manage]);
                _steps.Add(_allSteps[HardwareWizardStepKind.Test]);
                _steps.Add(_allSteps[HardwareWizardStepKind.TestProgress]);
            }

            // The help document is looked for next to the executing assembly; when it is missing,
            // _helpFileName stays null and no help command is created.
            var fileName = Path.Combine(ReflectionHelpers.GetDirectoryName(Assembly.GetExecutingAssembly()), "[ProductName] GPU decoding setup.pdf".ToUi());
            _helpFileName = File.Exists(fileName) ? fileName : null;

            if (CanExecuteHelpCommand())
                CreateDefaultHelpCommand();

            // The table and rendering device are filled before Start is called.
            Initialize();
            Start();

            // On close, a client process that was shut down for the test is started again from the
            // path recorded then.
            Closed += HardwareWizardViewModel_Closed;
        }
        #endregion //Public Instance Constructors

        #region Public Instance Properties
        public ICommand ApplyCommand { get; private set;}

        public ICommand ElevateCommand { get; private set;}

        public GpuTable GpuTable { get; private set;}

        /// <summary>
        /// Computed on every read from the log's current events.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public bool HasLog => LogViewModel.Events.Any();
        
        [NotifyPropertyChanged(false)]
        public bool IsTesting { get; private set; }

        public LogViewModel LogViewModel { get; private set; }

        [NotifyPropertyChanged(false)]
        public string RenderingDeviceId
        {
            get { return _renderingDeviceId; }

            set
            {
                // The rows are touched only when the value really changes: rows whose Id matches
                // get IsRenderingDevice set and all others have it cleared.
                if (PropertyChangedNotifier.SetField(ref _renderingDeviceId, value))
                {
                    foreach (var x in GpuTable.Items)
                        x.IsRenderingDevice = x.Id == _renderingDeviceId;

                    // The flag changes inside existing items, so bound views are refreshed
                    // explicitly before command availability is updated.
                    GpuTable.Items.ResetBindings();
                    Update();
                }
            }
        }

        public BindingList<string> RenderingDevicesInterfaceIds { get; private set;}

        public ICommand ShowLogCommand { get; private set;}

        public ICommand TestGpuCommand { get; private set;}
        #endregion //Public Instance Properties

        private readonly Dictionary<HardwareWizardStepKind, WizardStep> _allSteps = new Dictionary<HardwareWizardStepKind, WizardStep>();
        private readonly ConfigurationManager _configurationManager = new ConfigurationManager();
        /// <summary>
        /// Set once in the constructor; it gates the Manage step's Next, TestGpuCommand and
        /// ElevateCommand.
        /// </summary>
        private readonly bool _elevated;
        private readonly string _helpFileName;
        /// <summary>
        /// True while the log dialog is open, which disables ShowLogCommand so a second log window
        /// cannot be opened.
        /// </summary>
        private bool _isLogShown;
        /// <summary>
        /// Token from the linked source created in Test; dialogs shown with it during a test are
        /// signalled when the test ends. Before any test it is the default token, which is never
        /// cancelled.
        /// </summary>
        private CancellationToken _messageCancellationToken;
        /// <summary>
        /// Executable path of the client process closed for a test; it is set only when that
        /// process actually exited.
        /// </summary>
        private string _monitorPath;
        private string _renderingDeviceId;
        /// <summary>
        /// Non-null only while ExecuteTestGpuCommand runs; CancelTest uses it to stop the test.
        /// </summary>
        private CancellationTokenSource _testCancellationTokenSource;
        /// <summary>
        /// Saved configuration path; ExecuteApplyCommand copies the existing file to the same name
        /// plus ".back" before overwriting it.
        /// </summary>
        private static readonly string ConfigFilename = Path.Combine(Ralsavel.ProgramData.GetDirectory(), "HardwareDecoderConfig.json");

        public string GetGpuName(string interfaceId)
        {
            return _configurationManager.GetGpuName(interfaceId);
        }

        protected sealed override bool CanExecuteHelpCommand()
        {
            return _helpFileName != null;
        }

        protected override void ExecuteHelpCommand()
        {
            // Starting a document path opens it with its shell-associated program; any failure is
            // swallowed so the help command never throws into the UI.
            try
            {
                Process.Start(_helpFileName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// During a test, the exit question uses the message token so it is dismissed when the test
        /// ends, and a Yes also cancels the test. Outside a test, closing is blocked only when
        /// there are changes and the user does not confirm.
        /// </summary>
        protected override void OnRequestClose(ClosingEventArgs e)
        {
            if (IsTesting)
            {
                if (!OnCancel(_messageCancellationToken))
                    e.Cancel = true;
                else
                    CancelTest();
            }
            else if (!OnCancel(CancellationToken.None))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Copies the rendering device and each row's decode and H.265 choices into the manager,
        /// then normalizes the result. Apply and OnCancel both call this before GetIsChanged, so
        /// the change check reflects what the UI currently shows.
        /// </summary>
        private void ApplySelection()
        {
            _configurationManager.RenderingInterfaceId = RenderingDeviceId;

            foreach (var item in GpuTable.Items)
            {
                _configurationManager.SetDecode(item.Id, item.IsDecoding);
                _configurationManager.SetH265Enabled(item.Id, item.IsDecodingH265);
            }
            _configurationManager.NormalizeConfig();
        }

        private void ArchiveBackupViewModel_StepError(object sender, StepErrorEventArgs e)
        {
        }

        /// <summary>
        /// Does nothing unless a test is running and a token source exists; the cancellation
        /// reaches the dialogs, CloseClient and ConfigurationManager.Test, which all receive that
        /// token.
        /// </summary>
        private void CancelTest()
        {
            if (!IsTesting)
                return;

            if (_testCancellationTokenSource != null)
            {  
                _testCancellationTokenSource.Cancel();
            }
        }

        private bool CanExecuteApplyCommand()
        {
            return true;
        }

        private bool CanExecuteElevateCommand()
        {
            return !_elevated;
        }

        private bool CanExecuteShowLogCommand()
        {
            return !_isLogShown;
        }

        private bool CanExecuteTestGpuCommand()
        {
            // A test can start only when elevated and no other test is running.
            return _elevated & !IsTesting;
        }

        /// <summary>
        /// Loops until the process exits. Each round asks the main window to close for up to 3
        /// seconds on a pool thread, and if the process is still running shows Abort/Retry/Ignore.
        /// Abort returns false and the test stops, Ignore returns true and the test continues with
        /// the client still running, and Retry or any other answer starts another round.
        /// </summary>
        private async Task<bool> CloseClient(Process process, CancellationToken cancellationToken)
        {
            while (!process.HasExited)
            {
                // If the token is already cancelled, Task.Run throws OperationCanceledException,
                // which ExecuteTestGpuCommand catches around the client-closing block.
                await Task.Run(() => CloseClientMainWindow(process, new TimeSpan(0, 0, 3), cancellationToken), cancellationToken);
                if (process.HasExited)
                    return true;

                switch ((DialogResult)DialogUtils.ShowMessageBox(Garvanex.Properties.Resources.Dialog_Caption_Error, Resources.HardwareWizardViewModel_CloseClientManuallyWarning.ToUi(), null, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, null, GarvanexMessageBoxViewModel.MessageBoxMode.Default, null, false, null, cancellationToken))
                {
                    case DialogResult.Abort:
                        return false;

                    case DialogResult.Ignore:
                        return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Sends a close request every 50 ms until the process exits or the timeout passes; a
        /// 3-second timeout gives about 60 attempts. Cancellation ends the loop early, and any
        /// other exception is ignored and the loop goes on.
        /// </summary>
        private void CloseClientMainWindow(Process process, TimeSpan timeOut, CancellationToken cancellationToken)
        {
            var sw = Stopwatch.StartNew();
            while (!process.HasExited && sw.Elapsed < timeOut)
            {
                try
                {
                    process.CloseMainWindow();
                    cancellationToken.ThrowIfCancellationRequested();
                    Thread.Sleep(50);
                }
                catch (OperationCanceledException)
                {
                    break;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Saves only when the selection differs from the loaded configuration: an existing file is
        /// first copied over any previous ".back" backup, then the wizard closes with true. With no
        /// changes it closes with false and writes nothing.
        /// </summary>
        private void ExecuteApplyCommand()
        {
            ApplySelection();
            if (_configurationManager.GetIsChanged())
            {
                if (File.Exists(ConfigFilename))
                    File.Copy(ConfigFilename, ConfigFilename + ".back", true);

                _configurationManager.Save(ConfigFilename);
                Close(true);
            }
            else
            {
                Close(false);
            }
        }

        private static void ExecuteAsAdmin(string fileName)
        {
            // With shell execute, the "runas" verb asks Windows to start the program with
            // administrator rights through the elevation prompt.
            var proc = new Process { StartInfo = { FileName = fileName, UseShellExecute = true, Verb = "runas" } };
            proc.Start();
        }

        /// <summary>
        /// Starts an elevated copy of this executable, then exits this one. Any failure, such as
        /// the user declining the prompt, is swallowed and the wizard stays open.
        /// </summary>
        private void ExecuteElevateCommand()
        {
            try
            {
                ExecuteAsAdmin(Application.ExecutablePath);
                Application.Exit();
            }
            catch
            {
            }
        }

        private void ExecuteShowLogCommand()
        {
            var dialog = (Form)DialogUtils.CreateDialog(new LogView {ViewModel = LogViewModel});
            // The flag is set before the dialog is shown and cleared in its Closed handler, where
            // Update makes the command available again.
            _isLogShown = true;
            dialog.Closed += (s, e) =>
            {
                _isLogShown = false;
                Update();
            };
            DialogUtils.Show(dialog, FormWindowState.Normal);
        }

        /// <summary>
        /// Async void handler started by entering the TestProgress step. In order, it marks the
        /// test as running, resets the rows, warns the user, may close the client, runs Test, then
        /// prunes and merges the results. Every early return still passes through the finally
        /// block.
        /// </summary>
        private async void ExecuteTestGpuCommand()
        {
            _testCancellationTokenSource = new CancellationTokenSource();
            try
            {
                IsTesting = true;
                Update();
                SetQueued();

                // Any answer other than OK stops here, before any process is touched.
                if ((DialogResult)DialogUtils.ShowMessageBox(Garvanex.Properties.Resources.Dialog_Caption_Warning, Resources.HardwareWizardViewModel_BeforeStartTestWarning.ToUi(), null, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, null, GarvanexMessageBoxViewModel.MessageBoxMode.Default, null, false, null, _testCancellationTokenSource.Token) != DialogResult.OK)
                    return;

                var process = GetClientProcess();
                if (process != null)
                {
                    try
                    {
                        string file;
                        try
                        {
                            // Reading MainModule can throw, for example when access is denied; the
                            // path then stays null and the client is not restarted on close.
                            file = process.MainModule?.FileName;
                        }
                        catch (Exception)
                        {
                            file = null;
                        }
                        if ((DialogResult)DialogUtils.ShowMessageBox(Garvanex.Properties.Resources.Dialog_Caption_Warning, Resources.HardwareWizardViewModel_CloseClientWarning.ToUi(), null, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, null, GarvanexMessageBoxViewModel.MessageBoxMode.Default, null, false, null, _testCancellationTokenSource.Token) != DialogResult.OK)
                            return;
                        var closed = await CloseClient(process, _testCancellationTokenSource.Token);
                        // The path is recorded only if the process really exited, so the Closed
                        // handler restarts only a client that this wizard shut down.
                        if (file != null && process.HasExited)
                            _monitorPath = file;

                        // A false result means the user chose Abort, so the test does not start.
                        if (!closed)
                            return;
                    }
                    catch (OperationCanceledException)
                    {
                    }
                }

                try
                {
                    // The adapter data, the raw tested configuration and the merged result are
                    // each written to the trace as JSON.
                    System.Diagnostics.Trace.Write("0:AdapterData");
                    System.Diagnostics.Trace.Write(JsonConvert.SerializeObject(_configurationManager.AdapterData));
                    var configuration = await Test(_testCancellationTokenSource.Token);
                    System.Diagnostics.Trace.Write("1:Tested Configuration");
                    System.Diagnostics.Trace.Write(JsonConvert.SerializeObject(configuration));

                    // Adapters whose test was cancelled are removed so partial results are not
                    // merged, then non-decoding adapters are dropped. For example, if three rows
                    // are tested, one is cancelled and one cannot decode, only one adapter is
                    // merged; if none remain, nothing is merged.
                    foreach (var x in GpuTable.Items)
                    {
                        if (x.TestStatus == GpuStatus.Cancelled)
                            ConfigurationHelpers.RemoveAdapter(configuration, x.Id);
                    }
                    ConfigurationHelpers.RemoveNonDecodingAdapters(configuration);

                    if (configuration.adapterArray.Any())
                        _configurationManager.Merge(configuration);

                    System.Diagnostics.Trace.Write("2:Final Configuration");
                    System.Diagnostics.Trace.Write(JsonConvert.SerializeObject(_configurationManager.Configuration));
                }
                catch (OperationCanceledException)
                {
                }
            }
            finally
            {
                // The source is disposed and nulled before IsTesting is cleared, so a later
                // CancelTest sees no running test.
                _testCancellationTokenSource.Dispose();
                _testCancellationTokenSource = null;

                IsTesting = false;
                UpdateItems();
                Start();
                Update();
            }
        }

        private Process GetClientProcess()
        {
            Process process;
            try
            {
                // Takes the first process with this fixed name; an error during enumeration yields
                // null, which is treated as no client running.
                process = Process.GetProcesses().FirstOrDefault(p => p.ProcessName == "CYNOTECMonitor");
            }
            catch
            {
                process = null;
            }

            return process;
        }

        private void HardwareWizardViewModel_Closed(object sender, ClosedEventArgs e)
        {
            if (_monitorPath != null)
                try
                {
                    // Any failure to restart the client is ignored so closing the wizard does not
                    // throw.
                    Process.Start(new ProcessStartInfo(_monitorPath));
                }
                catch
                {
                }
        }

        /// <summary>
        /// Loads the saved file when present, otherwise initializes, traces the state, then adds
        /// one row per adapter. Adapters without a saved entry are marked IsNew with all flags at
        /// their defaults; IsTestRequested is set only for saved adapters whose status is Unknown.
        /// </summary>
        private void Initialize()
        {
            if (File.Exists(ConfigFilename))
            {
                var result = _configurationManager.Load(ConfigFilename);
                Ralsavel.Diagnostics.Trace.Write("Load {0} = {1}", ConfigFilename, result);
            }
            else
            {
                _configurationManager.Initialize();
            }

            Ralsavel.Diagnostics.Trace.Write("AdapterData");
            Ralsavel.Diagnostics.Trace.Write(JsonConvert.SerializeObject(_configurationManager.AdapterData));
            Ralsavel.Diagnostics.Trace.Write("Configuration");
            Ralsavel.Diagnostics.Trace.Write(JsonConvert.SerializeObject(_configurationManager.Configuration));
            Ralsavel.Diagnostics.Trace.Write("RenderingDeviceId={0}", _configurationManager.RenderingInterfaceId);
            Ralsavel.Diagnostics.Trace.Write("DefaultAdapterInterfaceId={0}", _configurationManager.GetDefaultAdapterInterfaceId());

            foreach (var data in _configurationManager.AdapterData)
            {
                var adapter = _configurationManager.GetAdapter(data);
                var item = new GpuTableItem
                {
                    Id = data.interfaceId,
                    Name = data.driverName,
                    IsNew = adapter == null,
                    IsDecodingRequested = adapter?.GetDecode() ?? default,
                    IsDecodingH265Requested = adapter?.GetDecodeH265() ?? default,
                    IsTestRequested = adapter != null && adapter.GetStatus() == GpuStatus.Unknown,
                    Status = adapter?.GetStatus() ?? default,
                    
                    CanDecode = adapter?.GetCanDecode() ?? default,
                    CanDecodeH265 = (adapter?.GetCanDecode() ?? default) && adapter.GetH265Supported(),
                    CanRender = adapter?.GetCanRender() ?? default
                };

                GpuTable.Items.Add(item);
            }

            // UpdateItems turns on requested decoding for new rows that can decode, before the
            // rendering device is chosen.
            UpdateItems();
            // Falls back to the default adapter's interface id when the configuration names no
            // rendering device; the setter then flags the matching row.
            RenderingDeviceId = _configurationManager.RenderingInterfaceId ?? _configurationManager.GetDefaultAdapterInterfaceId();
            Ralsavel.Diagnostics.Trace.Write("UI RenderingDeviceId={0}:{1}", RenderingDeviceId, GetGpuName(RenderingDeviceId));
        }

        private static bool IsAdministrator()
        {
            // Reports whether the current Windows identity belongs to the built-in Administrators
            // role.
            var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Returns true, allowing the close, when nothing changed; otherwise it returns true only
        /// on Yes. The token lets the question be dismissed from outside.
        /// </summary>
        private bool OnCancel(CancellationToken cancellationToken)
        {
            ApplySelection();
            if (!_configurationManager.GetIsChanged())
            {
                return true;
            }

            return (DialogResult)DialogUtils.ShowConfirmation(Resources.HardwareWizardViewModel_Exit_Question, Resources.HardwareWizardViewModel_Exit_Info, Garvanex.Properties.Resources.Dialog_Caption_Confirmation, MessageBoxIcon.Question, null, cancellationToken) == DialogResult.Yes;
        }

        /// <summary>
        /// Rows marked IsTesting are reset to TestQueued with zero progress; the others show their
        /// stored status with empty text. Test later picks the rows to test by TestQueued status,
        /// so this reset must run first.
        /// </summary>
        private void SetQueued()
        {
            foreach (var x in GpuTable.Items)
            {
                if (x.IsTesting)
                {
                    x.TestProgress = 0;
                    x.TestStatus = GpuStatus.TestQueued;
                    x.StatusText = GpuStatus.TestQueued.FormatWith(UiGlobals.FormaterCollection.EnumDisplayNameFormatter);
                    x.SupportedCodecs = default;
                }
                else
                {
                    x.TestProgress = 0;
                    x.TestStatus = x.Status;
                    x.StatusText = "";
                    x.SupportedCodecs = default;
                }

                x.Update();
            }
        }

        private async Task<Configuration> Test(CancellationToken cancellationToken)
        {
            // The linked source is cancelled when the outer token is cancelled, and also in
            // finally, so _messageCancellationToken ends with the test either way.
            using (var messageCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(new[] { cancellationToken }))
            {
                _messageCancellationToken = messageCancellationTokenSource.Token;
                try
                {
                    LogViewModel.Clear();
                    var context = SynchronizationContext.Current;
                    var configuration = new Configuration();
                    var configurationHandler = new TestHandler(configuration);
                    SetQueued();
                    // Only rows that SetQueued just marked as queued are sent to the test.
                    var adapterIds = GpuTable.Items.Where(x => x.TestStatus == GpuStatus.TestQueued).Select(x => x.Id).ToArray();

                    var testParameters = ConfigurationManager.GetParameters(adapterIds, RenderingDeviceId);
                    // Handler events arrive off the UI thread and are marshalled through
                    // context.Post before they touch the log or the rows.
                    configurationHandler.LineLogged += (s, e) => context.Post(() => LogViewModel.AddLine(e.Text, e.Severity));
                    configurationHandler.AdapterTestProgress += (s, e) => context.Post(() =>
                    {
                        // Events for adapters outside the requested decode list, or for ids
                        // missing from the table, are ignored.
                        if (!testParameters.decodeAdapterInterfaceIdArray.Contains(e.Id))
                            return;

                        var item = GpuTable.Items.FirstOrDefault(x => x.Id == e.Id);
                        if (item == null)
                            return;
                        // Progress that arrives after cancellation is dropped so rows do not
                        // switch back to Testing.
                        if (cancellationToken.IsCancellationRequested)
                            return;

                        item.TestStatus = GpuStatus.Testing;
                        item.TestProgress = e.Progress;
                        item.StatusText = string.Format(Resources.HardwareWizardViewModel_Test_Testing_Format, e.Progress);
                        item.Update();
                    });
                    configurationHandler.AdapterTestCompleted += (s, e) => context.Post(() =>
                    {
                        if (!testParameters.decodeAdapterInterfaceIdArray.Contains(e.Adapter.interfaceId))
                            return;

                        var item = GpuTable.Items.FirstOrDefault(x => x.Id == e.Adapter.interfaceId);
                        if (item == null)
                            return;

                        // After cancellation, the row is marked Cancelled and keeps its previous
                        // Status. Otherwise its status is updated, the test request is cleared and
                        // the supported codecs are stored.
                        item.TestStatus = cancellationToken.IsCancellationRequested ? GpuStatus.Cancelled : e.Adapter.GetStatus();
                        if (item.TestStatus != GpuStatus.Cancelled)
                        {
                            item.Status = item.TestStatus;
                            item.IsTestRequested = false;
                            item.SupportedCodecs = e.Adapter.GetSupportedCodecs();
                        }

                        if (cancellationToken.IsCancellationRequested)
                            return;

                        item.Update();
                    });

                    // The test runs on a separate task so the UI stays responsive, and the await
                    // resumes on the captured UI context. The returned object is the configuration
                    // passed to TestHandler.
                    await Task.Factory.StartNew(() => ConfigurationManager.Test(testParameters, configurationHandler, cancellationToken), cancellationToken);
                    return configuration;
                }
                finally
                {
                    // Signals any dialog still waiting on _messageCancellationToken, whether the
                    // test finished, failed or was cancelled.
                    messageCancellationTokenSource.Cancel();
                }
            }
        }

        /// <summary>
        /// Refreshes each row from the manager and rebuilds the rendering choices. The list starts
        /// with the default adapter and then adds every adapter that can render. For example, with
        /// default A and renderable adapters A and B, the list [A, A, B] becomes [A, B].
        /// </summary>
        private void UpdateItems()
        {
            var renderingDeviceIds = new List<string> { _configurationManager.GetDefaultAdapterInterfaceId() };
            foreach (var item in _configurationManager.AdapterData)
            {
                var adapter = _configurationManager.GetAdapter(item);
                if (adapter == null)
                    continue;

                var x = GpuTable.Items.FirstOrDefault(y => y.Id == adapter.interfaceId);
                if (x == null)
                    continue;

                x.Name = item.driverName;
                x.Status = adapter.GetStatus();
                x.CanDecode = adapter.GetCanDecode();
                x.CanDecodeH265 = adapter.GetCanDecode() && adapter.GetH265Supported();
                x.CanRender = adapter.GetCanRender();
                x.SupportedCodecs = adapter.GetSupportedCodecs();

                // Requested decoding is switched on only once, for newly found capable adapters;
                // clearing IsNew keeps later refreshes from overriding the user's choices.
                if (x.IsNew)
                {
                    if (x.CanDecode)
                        x.IsDecodingRequested = true;
                    if (x.CanDecodeH265)
                        x.IsDecodingH265Requested = true;

                    x.IsNew = false;
                }

                x.Update();

                if (adapter.GetCanRender())
                    renderingDeviceIds.Add(adapter.interfaceId);
            }

            // Distinct keeps the first-seen order, so the default adapter stays first.
            RenderingDevicesInterfaceIds.Reset(renderingDeviceIds.Distinct());
        }
    }
}
