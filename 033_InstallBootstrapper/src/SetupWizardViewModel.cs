/*
 * Runs a setup wizard on top of a WiX bootstrapper application. The constructor reads engine
 * variables, the command line and detected existing data to choose a wizard flow, and every change
 * of WizardFlow rebuilds the step list and restarts the wizard. Engine callbacks pass through a
 * nested relay that forwards them to the synchronization context captured at construction. There
 * they update busy state, progress, status and error texts. Detect completion runs the package and
 * feature tests, fills the feature grid, and may switch to the Upgrade, Uninstall or
 * UnableToInstall flow. Entering a progress step flushes UI values into engine variables and
 * starts Plan, Plan completion starts Apply when requested, and Apply completion moves to the next
 * step or to the error flow.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Setup;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation;
using Garvanex.Views;
using Garvanex.Views.Wizards;
using Install.Tests;
using Install.Bootstrapper.Properties;

using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Install.Bootstrapper
{
    /// <summary>
    /// View model shared by every wizard step view. The constructor is protected, so only derived
    /// classes create it. They can override the virtual hooks (license checks, feature checks, port
    /// check, source resolution), which here either do nothing or return true. Two pieces of state
    /// are written from two places: the step delegates built in InitializeWizardFlow and the engine
    /// event handlers below both read and write IsBusy, Status and WizardFlow.
    /// </summary>
    public class SetupWizardViewModel : WizardViewModelBase, ISetupWizardViewModel
    {
        /// <summary>
        /// Source of the engine, command line, packages and detected data. Apart from BytesRequired
        /// and MinimumBytesRequired, every member that reads this field dereferences it without a
        /// null check.
        /// </summary>
        private readonly DvrBootstrapperApplication _ba;

        /// <summary>
        /// Rows for the feature grid. RunTests clears and refills this list after Detect, creating
        /// rows only for visible features, with each parent placed before its children.
        /// </summary>
        private readonly BindingList<ComponentGridItem> _features;
        /// <summary>
        /// Full path of Help.pdf next to the executing assembly, or null when that file does not
        /// exist. The null value is what makes CanExecuteHelpCommand return false.
        /// </summary>
        private readonly string _helpFileName;
        /// <summary>
        /// Read once in the constructor from the engine variable WixBundleInstalled, where any
        /// nonzero value counts as installed. When Detect completes for an action other than
        /// uninstall, a true value sends the wizard to the Uninstall flow, unless an earlier check
        /// has already chosen an error flow.
        /// </summary>
        private readonly bool _isWixBundleInstalled;
        private readonly bool isPortTaken = false;
        /// <summary>
        /// PlanAndApply sets this flag and Apply completion clears it. While it is true, a
        /// successful Plan completion calls Apply instead of clearing IsBusy, which chains the two
        /// phases into a single busy period.
        /// </summary>
        private bool _applyAfterPlan;
        /// <summary>
        /// Holds the ID of the package currently executing. ExecutePackageBegin sets it and
        /// ExecuteComplete resets it to null.
        /// </summary>
        private string _currentPackageId;
        private int _httpPort;
        private bool _ignoreExistingConfiguration;
        private bool _ignoreExistingLicense;
        private string _installFolder;
        /// <summary>
        /// Starts as the LCID of the neutral English culture. The constructor then overwrites it
        /// with the bundle's install locale through the property setter.
        /// </summary>
        private int _installLocale = CultureInfo.GetCultureInfo("en").LCID;
        private bool _isLicenseAgreementAccepted;
        private bool _keepConfiguration;
        private bool _keepLicense;
        /// <summary>
        /// The action passed to the most recent PlanAndApply. UpdateProgress checks it to choose
        /// the uninstalling or the installing message format.
        /// </summary>
        private LaunchAction _launchAction;
        private int _locale = CultureInfo.GetCultureInfo("en").LCID;
        /// <summary>
        /// Last reported progress, always kept between 0 and 100. Every phase start resets it to 0.
        /// </summary>
        private int _progress;
        /// <summary>
        /// Counts Retry answers in the files-in-use dialog. A nonzero value makes the next
        /// files-in-use callback answer Retry without showing the dialog. Phase begin also resets
        /// it.
        /// </summary>
        private int _retryCount;
        /// <summary>
        /// Backing field of WizardFlow. Write it only through the property, because the setter is
        /// what rebuilds and restarts the steps.
        /// </summary>
        private SetupWizard.WizardFlow _wizardFlow;

        /// <summary>
        /// The order of steps matters here. The relay handler is created on the calling thread, so
        /// its captured SynchronizationContext belongs to that thread. The locale setters run after
        /// the relay is wired and can change Caption again. Flow selection runs last, after
        /// Caption, the commands and the validation rules exist.
        /// </summary>
        protected SetupWizardViewModel(DvrBootstrapperApplication ba)
        {
            _ba = ba;
            // UI text is set in the culture that is current at this point. The InstallLocale
            // assignment further down recomputes Caption if the locale changes.
            Caption = UiGlobals.ToUi(Resources.SetupWizardViewModel_Caption);
            // The command's can-execute delegate is virtual and returns true here, so the check is
            // available unless a derived class overrides it.
            CheckHttpPortCommand = new HardCommand(ExecuteCheckHttpPortCommand, CanExecuteCheckHttpPortCommand);

            Locales = new BindingList<ILookupEntry>();
            // The license agreement path is built without checking that the file exists. The help
            // path below is checked.
            LicenseAgreementFilename = Path.Combine(ReflectionHelpers.GetDirectoryName(Assembly.GetExecutingAssembly()),
                "LicenseAgreement.rtf");
            TargetFolder = _ba.GetTargetFolder();
            Manufacturer = _ba.GetManufacturer();
            InstallFolder = _ba.GetInstallFolder();
            _features = new BindingList<ComponentGridItem>();
            // The variable holds the expected help PDF path. It is kept only when File.Exists
            // confirms the file.
            var indexOf = Path.Combine(ReflectionHelpers.GetDirectoryName(Assembly.GetExecutingAssembly()), "Help.pdf");
            if (File.Exists(indexOf))
            {
                _helpFileName = indexOf;
            }
            // The default help command is created only when the help PDF was found.
            if (CanExecuteHelpCommand())
            {
                CreateDefaultHelpCommand();
            }
            // Preset here so that any error flow chosen later already has a caption. The branches
            // below override it with more specific captions.
            ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_InstallationCannotContinue;
            // Builds the Install steps right away. Later assignments in this constructor rebuild
            // the steps only if they change the value, because the setter returns early when
            // SetField reports no change.
            WizardFlow = SetupWizard.WizardFlow.Install;

            //port validation
            AddValidationRule(() => HttpPort,
                () => this, x => ValidationHelpers.IsValidPort(x.HttpPort), x => "Invalid port", ValidationSeverity.Error);
            AddValidationRule(() => HttpPort,
                () => this, x => !isPortTaken, x => "Port taken", ValidationSeverity.Error);

            // Routes exceptions raised by step delegates into the UnableToInstall flow. Exceptions
            // raised in the Leave stage are marked handled and ignored.
            StepError += SetupWizardViewModel_StepError;
            // Indexes the variable without checking Contains, unlike the KEEPLICENSE read below.
            // The variable must therefore exist in the engine when this view model is built.
            _isWixBundleInstalled = _ba.Engine.NumericVariables["WixBundleInstalled"] != 0;
            // The relay subscribes to the bootstrapper's events in its own constructor. The
            // bootstrapper's delegates keep it alive, so no field holds it.
            var synchronizedWixHandler = new SynchronizedWixHandler(_ba);
            // Handlers that show dialogs are attached only when the display mode is not None. In a
            // silent run these three events reach no handler here, and the event args keep
            // whatever values the engine supplied.
            if (_ba.Command.Display != Display.None)
            {
                synchronizedWixHandler.ExecuteFilesInUse += OnExecuteFilesInUse;
            }
            if (_ba.Command.Display != Display.None)
            {
                synchronizedWixHandler.RestartRequired += OnRestartRequired;
            }
            if (_ba.Command.Display != Display.None)
            {
                synchronizedWixHandler.ResolveSource += OnResolveSource;
            }
            // Phase, progress and package events are attached in every display mode. IsBusy,
            // Status and the Plan-then-Apply chain depend on them even when nothing is shown.
            synchronizedWixHandler.PhaseBegin += OnPhaseBegin;
            synchronizedWixHandler.PhaseComplete += OnPhaseComplete;
            synchronizedWixHandler.InstallProgress += OnInstallProgress;
            synchronizedWixHandler.ExecutePackageBegin += synchronizedWixHandler_ExecutePackageBegin;
            synchronizedWixHandler.ExecuteComplete += synchronizedWixHandler_ExecuteComplete;

            // Now that the wizard is fully loaded finish initializing the UI.
            RefreshLocales(Locales);
            // Setting InstallLocale can switch the UI culture, refresh the bootstrapper strings
            // and recompute Caption. Locales is filled just above, so the list exists before the
            // selected value is set.
            InstallLocale = _ba.GetInstallLocale();
            Locale = _ba.GetProductLocale();

            // The incompatible-platform error is raised only when the package is x64 and the
            // operating system is not 64-bit.
            if (_ba.GetPlatform() == Platform.x64 && !Environment.Is64BitOperatingSystem)
            {
                // In the UnableToInstall flow only the AnotherVersionDetected step exists, and
                // that step presents these three error texts. Status keeps the platform error
                // unless a later phase completion or closing the wizard overwrites it.
                ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_InstallationCannotContinue;
                ErrorMessage = UiGlobals.ToUi(Resources.SetupWizardViewModel_Message_IncompatiblePlatform);
                ErrorHeader = UiGlobals.ToUi(Resources.SetupWizardViewModel_Message_WelcomeToWizard);
                WizardFlow = SetupWizard.WizardFlow.UnableToInstall;
                Status = MsiExitCode.ERROR_INSTALL_PLATFORM_UNSUPPORTED;
            }
            else
            {
                // In silent and passive runs no one can tick the agreement, so it counts as
                // accepted. In a full UI run it starts false and blocks Next on the
                // LicenseAgreement step.
                IsLicenseAgreementAccepted = _ba.Command.Display == Display.None ||
                                             _ba.Command.Display == Display.Passive;

                // By default don't retain any licenses or configurations.
                var keepLicense = _ba.Engine.NumericVariables.Contains("KEEPLICENSE")
                    ? _ba.Engine.NumericVariables["KEEPLICENSE"]
                    : 0;
                // A missing variable counts as 0, and any nonzero value turns keeping on. For
                // example, KEEPLICENSE=1 gives true and an absent variable gives false.
                // FlushValues later writes the result back as 1 or 0.
                KeepLicense = keepLicense != 0;

                var keepConfiguration = _ba.Engine.NumericVariables.Contains("KEEPCONFIGURATION")
                    ? _ba.Engine.NumericVariables["KEEPCONFIGURATION"]
                    : 0;
                KeepConfiguration = keepConfiguration != 0;

                // A package in ExistingData install mode requires a configuration that is both
                // detected and valid. Without one, the constructor sets ERROR_INVALID_DATA and
                // UnableToInstall and returns before any flow selection below.
                if (_ba.PackageInfo.InstallMode == InstallMode.ExistingData)
                {
                    if (_ba.ExistingData == null || _ba.ExistingData.Configuration == null ||
                        !_ba.ExistingData.Configuration.IsDetected || !_ba.ExistingData.Configuration.IsValid)
                    {
                        Status = MsiExitCode.ERROR_INVALID_DATA;
                        WizardFlow = SetupWizard.WizardFlow.UnableToInstall;
                        return;
                    }
                }

                // The first launch-action-based choice of flow. Detect completion can change it
                // again once installed-product information is known.
                if (_ba.Command.Action == LaunchAction.Uninstall)
                {
                    WizardFlow = SetupWizard.WizardFlow.Uninstall;
                }
                else if (_ba.Command.Action == LaunchAction.Modify)
                {
                    WizardFlow = SetupWizard.WizardFlow.Uninstall;
                }
                else
                {
                    // When neither uninstall nor modify was requested, a detected license or a
                    // detected configuration each leads to ExistingDataInstall, with the license
                    // checked first. With neither detected, the flow stays Install. Detect
                    // completion may later turn Install or ExistingDataInstall into Upgrade.
                    if (_ba.ExistingData != null && _ba.ExistingData.License != null &&
                        _ba.ExistingData.License.IsDetected)
                    {
                        WizardFlow = SetupWizard.WizardFlow.ExistingDataInstall;
                    }
                    else if (_ba.ExistingData != null && _ba.ExistingData.Configuration != null &&
                             _ba.ExistingData.Configuration.IsDetected)
                    {
                        WizardFlow = SetupWizard.WizardFlow.ExistingDataInstall;
                    }
                    else
                    {
                        WizardFlow = SetupWizard.WizardFlow.Install;
                    }
                }
            }
        }

        /// <summary>
        /// Copied from the restart value reported at Apply completion.
        /// </summary>
        public ApplyRestart ApplyRestart { get; protected set; }

        /// <summary>
        /// Returns 0 when no bootstrapper application is set. Otherwise it returns the
        /// bootstrapper's current value on every read.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public long BytesRequired
        {
            get { return (_ba == null) ? 0 : _ba.BytesRequired; }
        }

        /// <summary>
        /// The wizard can be closed only while no engine phase is running. The setter ignores
        /// assignments, so IsBusy alone decides the value.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public override bool CanClose
        {
            get { return !IsBusy; }
            set { }
        }

        public ICommand CheckHttpPortCommand { get; private set; }

        /// <summary>
        /// Error caption, header and message are filled together whenever the code switches to
        /// UnableToInstall, and the AnotherVersionDetected step displays them.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public string ErrorCaption { get; protected set; }

        [NotifyPropertyChanged(false)]
        public string ErrorHeader { get; protected set; }

        [NotifyPropertyChanged(false)]
        public string ErrorMessage { get; protected set; }

        /// <summary>
        /// Filled when the ExistingConfigurationDetected step is entered, from the detected
        /// configuration's Info text.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public string ExistingConfigurationInformation { get; protected set; }

        [NotifyPropertyChanged(false)]
        public string ExistingLicenseInformation { get; protected set; }

        public BindingList<ComponentGridItem> Features
        {
            get { return _features; }
        }

        /// <summary>
        /// Reads the package flag on every access. The ExistingLicenseDetected step is added only
        /// when this flag is set.
        /// </summary>
        public bool HasLicense
        {
            get { return _ba.PackageInfo.HasLicense; }
        }

        /// <summary>
        /// True for exactly three package type strings, compared with ordinal, case-sensitive
        /// equality. Any other value, including null, gives false.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public bool HasAuxiliaryDBs
        {
            get
            {
                return _ba.PackageInfo.PackageType == "Central" || _ba.PackageInfo.PackageType == "Recording" ||
                       _ba.PackageInfo.PackageType == "Standalone";
            }
        }

        /// <summary>
        /// The Uninstall flow includes the UninstallOptions step only when this returns true at the
        /// time the steps are built.
        /// </summary>
        public bool IsUninstallOptionsAvailable => _ba.UninstallOptionsAvailable;

        /// <summary>
        /// Always true here. A derived class can override it to report that product languages are
        /// unavailable.
        /// </summary>
        public virtual bool IsProductLanguagesAvailable => true;

        /// <summary>
        /// Checked by the validation rules the constructor adds. ValidationHelpers.IsValidPort
        /// decides the Invalid port error.
        /// </summary>
        public int HttpPort
        {
            get => _httpPort;
            set => SetProperty2(ref _httpPort, value, nameof(HttpPort));
        }

        /// <summary>
        /// Entering the configuration step forces this flag to true when the configuration is
        /// invalid. FlushValues turns it into IGNORECONFIGURATION and also uses it to choose the
        /// default for STARTSERVICES.
        /// </summary>
        public bool IgnoreExistingConfiguration
        {
            get => _ignoreExistingConfiguration;
            set => SetProperty2(ref _ignoreExistingConfiguration, value, nameof(IgnoreExistingConfiguration));
        }

        /// <summary>
        /// Entering the license step forces this flag to true when the license is unusable.
        /// CheckExistingLicense also forces it for free licenses. FlushValues writes it to
        /// IGNORELICENSE.
        /// </summary>
        public bool IgnoreExistingLicense
        {
            get => _ignoreExistingLicense;
            set => SetProperty2(ref _ignoreExistingLicense, value, nameof(IgnoreExistingLicense));
        }

        /// <summary>
        /// Initialised from the bootstrapper's install folder and written to the INSTALLFOLDER
        /// string variable by FlushValues.
        /// </summary>
        public string InstallFolder
        {
            get => _installFolder;
            set => SetProperty2(ref _installFolder, value, nameof(InstallFolder));
        }

        /// <summary>
        /// UI language of the wizard, as an LCID. It is kept apart from Locale, the product
        /// language, and is written to INSTALLLOCALE.
        /// </summary>
        public int InstallLocale
        {
            get => _installLocale;
            set
            {
                if (SetProperty2(ref _installLocale, value, nameof(InstallLocale)))
                {
                    // GetCultureInfo throws for an LCID the system does not know. The setter has
                    // already stored the value at that point, so the field changes even though the
                    // culture switch fails.
                    var cultureInfo = CultureInfo.GetCultureInfo(value);
                    // Moves to the parent culture only while the parent reports the same LCID. For
                    // example, 1033 (en-US) has the parent en with LCID 9, so en-US is kept as it
                    // is.
                    while (!Equals(cultureInfo.Parent, CultureInfo.InvariantCulture) && cultureInfo.Parent.LCID == value)
                    {
                        cultureInfo = cultureInfo.Parent;
                    }
                    // Changes the UI culture only for the current thread. RefreshStrings and the
                    // Caption recompute below then read resources in the new language, and the
                    // DisplayStep notification makes bound views render the current step again.
                    Thread.CurrentThread.CurrentUICulture = cultureInfo;
                    _ba.RefreshStrings();

                    // Refresh caption according to language
                    Caption = UiGlobals.ToUi(Resources.SetupWizardViewModel_Caption);
                    OnPropertyChanged("DisplayStep");
                }
            }
        }

        /// <summary>
        /// OnPhaseBegin sets it to true. It is cleared at the end of Detect handling, at Plan
        /// completion unless Apply follows, and at Apply completion. Most steps disable Next and
        /// Previous while it is true, and CanClose is its negation.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public bool IsBusy
        {
            get;
            protected set;
        }

        /// <summary>
        /// When true, the Cancel button is disabled on the Installing and Uninstalling steps.
        /// </summary>
        public bool IsForwardOnly
        {
            get;
            set;
        }

        /// <summary>
        /// Gates Next on every LicenseAgreement step. The constructor presets it for silent and
        /// passive runs.
        /// </summary>
        public bool IsLicenseAgreementAccepted
        {
            get => _isLicenseAgreementAccepted;
            set => SetProperty2(ref _isLicenseAgreementAccepted, value, nameof(IsLicenseAgreementAccepted));
        }

        /// <summary>
        /// Passes the bootstrapper's upgrade flag straight through.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public bool IsUpgrade
        {
            get { return _ba.IsUpgrade; }
        }

        /// <summary>
        /// The constructor initialises it from KEEPCONFIGURATION, and FlushValues writes it back as
        /// 1 or 0.
        /// </summary>
        public bool KeepConfiguration
        {
            get { return _keepConfiguration; }
            set { SetProperty2(ref _keepConfiguration, value, nameof(KeepConfiguration)); }
        }

        /// <summary>
        /// The constructor initialises it from KEEPLICENSE, and FlushValues writes it back as 1 or
        /// 0.
        /// </summary>
        public bool KeepLicense
        {
            get { return _keepLicense; }
            set { SetProperty2(ref _keepLicense, value, nameof(KeepLicense)); }
        }

        [NotifyPropertyChanged(false)]
        public string LicenseAgreementFilename { get; protected set; }

        /// <summary>
        /// Product language LCID, written to the LOCALE variable. Unlike InstallLocale, setting it
        /// does not change the UI culture.
        /// </summary>
        public int Locale
        {
            get { return _locale; }
            set { SetProperty2(ref _locale, value, nameof(Locale)); }
        }

        /// <summary>
        /// One entry per LCID from the bootstrapper that the system can resolve. Each entry pairs
        /// the LCID with the culture's display name.
        /// </summary>
        public BindingList<ILookupEntry> Locales { get; private set; }

        [NotifyPropertyChanged(false)]
        public string Manufacturer { get; private set; }

        [NotifyPropertyChanged(false)]
        public long MinimumBytesRequired
        {
            get { return (_ba == null) ? 0 : _ba.MinimumBytesRequired; }
        }

        /// <summary>
        /// The phase that most recently completed, set at the start of OnPhaseComplete.
        /// </summary>
        public Phase Phase
        {
            get;
            protected set;
        }

        /// <summary>
        /// Recomputed by UpdateProgress at phase begin, on progress, and at package begin and end.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public string ProgressMessage { get; private set; }

        [NotifyPropertyChanged(false)]
        public int ProgressPercentage { get; private set; }

        /// <summary>
        /// Lazily yields the IDs of visible features planned Local in the single installable
        /// package. Enumerable.Single requires exactly one such package. Hidden Local features are
        /// not counted, and every ComponentSelection step needs at least one ID here before Next is
        /// allowed.
        /// </summary>
        public IEnumerable<string> SelectedIds
        {
            get
            {
                var package = _ba.Packages.Single(x => x.IsInstallable);
                if (package == null)
                {
                    return Enumerable.Empty<string>();
                }
                // The query is deferred, so each enumeration reads the features' current
                // PlannedState.
                return package.Features.Where(x => x.IsVisible && x.PlannedState == FeatureState.Local).Select(x => x.Id);
            }
        }

        /// <summary>
        /// Orders features so that each parent comes before its children, by repeated passes over
        /// the features not yet placed. A feature is placed when it has no parent, its parent is
        /// already placed, or its parent is not among the features still waiting. Example: given B
        /// (parent C), C (parent A) and A (no parent) in that order, the first pass places A, the
        /// second places C and the third places B, giving A, C, B.
        /// </summary>
        protected List<Feature> GetOrderderedFeatures(Package package)
        {
            var features = new List<Feature>(package.Features);
            var orderderedFeatures = new List<Feature>();
            var addedFeatures = new HashSet<string>();
            // Each pass must place at least one feature for the loop to end.
            while (features.Count > 0)
            {
                // Snapshot of the waiting features. The loop body removes items from features, and
                // removing them from the list being enumerated would throw
                // InvalidOperationException.
                var items = features
                    .ToList();
                foreach (var feature in items)
                {
                    // addedFeatures is updated inside the same pass. A child that comes after its
                    // parent in the snapshot is therefore placed in the same pass as the parent.
                    if (string.IsNullOrEmpty(feature.ParentId) || addedFeatures.Contains(feature.ParentId) ||
                        features
                            .All(x => x.Id != feature.ParentId))
                    {
                        orderderedFeatures.Add(feature);
                        features.Remove(feature);
                        addedFeatures.Add(feature.Id);
                    }
                }
            }

            return orderderedFeatures;
        }

        /// <summary>
        /// Exit code of the run. The constructor's error branches set it, as does every phase
        /// completion, which copies the engine status, and closing without acceptance. The last of
        /// these writes wins.
        /// </summary>
        public MsiExitCode Status { get; set; }

        [NotifyPropertyChanged(false)]
        public string StepCaption { get; protected set; }

        [NotifyPropertyChanged(false)]
        public string TargetFolder { get; private set; }

        /// <summary>
        /// False whenever no configuration is detected. The short-circuit also avoids reading
        /// ExistingData.Configuration when nothing is there.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public bool IsConfigurationValid => IsConfigurationDetected && _ba.ExistingData.Configuration.IsValid;

        [NotifyPropertyChanged(false)]
        public bool IsConfigurationDetected => _ba.ExistingData?.Configuration?.IsDetected ?? false;

        /// <summary>
        /// Requires a detected license first, so the license object is known to be non-null before
        /// IsUsable is read.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public bool IsLicenseUsable => IsLicenseDetected && _ba.ExistingData.License.IsUsable;
        /// <summary>
        /// Same guard as IsLicenseUsable. CheckExistingLicense checks it first to choose the
        /// free-license path.
        /// </summary>
        public bool IsLicenseFree => IsLicenseDetected && _ba.ExistingData.License.IsFree;
        [NotifyPropertyChanged(false)]
        public bool IsLicenseDetected => _ba.ExistingData?.License != null && _ba.ExistingData.License.IsDetected;

        /// <summary>
        /// Changing the flow stops the wizard, rebuilds _steps through the virtual
        /// InitializeWizardFlow, and starts the wizard again. Assigning the current value does
        /// nothing.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public SetupWizard.WizardFlow WizardFlow
        {
            get => _wizardFlow;
            set
            {
                // SetField returns false when the value is unchanged. In that case the step list
                // stays as it is.
                if (!PropertyChangedNotifier.SetField(ref _wizardFlow, value))
                {
                    return;
                }
                // Stop runs before the steps are cleared, and Start runs only after the new list
                // exists.
                Stop();
                InitializeWizardFlow(value);
                Start();
            }
        }

        /// <summary>
        /// Raised once for each visible, editable feature that UnplanFailedFeatures sets to Absent.
        /// </summary>
        public event EventHandler<FeatureEventArgs> FeaturesChanged;

        /// <summary>
        /// Copies the wizard choices into engine variables. PlanAndApply calls it before Plan, so
        /// the engine plans with these values. Booleans are stored as 1 or 0.
        /// </summary>
        public virtual void FlushValues()
        {
            _ba.Engine.StringVariables["INSTALLFOLDER"] = InstallFolder;
            _ba.Engine.NumericVariables["INSTALLLOCALE"] = InstallLocale;
            _ba.Engine.NumericVariables["LOCALE"] = Locale;
            _ba.Engine.NumericVariables["KEEPLICENSE"] = KeepLicense ? 1 : 0;
            _ba.Engine.NumericVariables["KEEPCONFIGURATION"] = KeepConfiguration ? 1 : 0;
            // IGNORELICENSE is 1 when the license is unusable or not detected, or when the user
            // chose to ignore it. A detected, usable license with IgnoreExistingLicense false
            // gives 0.
            _ba.Engine.NumericVariables["IGNORELICENSE"] = !IsLicenseUsable || IgnoreExistingLicense ? 1 : 0;
            // The same rule applies to the configuration: invalid, undetected or ignored gives 1.
            _ba.Engine.NumericVariables["IGNORECONFIGURATION"] = !IsConfigurationValid || IgnoreExistingConfiguration ? 1 : 0;
            // A STARTSERVICES value already held in the bootstrapper's Variables takes priority,
            // and it must be a boxed long for the unboxing cast to succeed. Otherwise the value is
            // 1 only when the configuration is valid and not ignored.
            _ba.Engine.NumericVariables["STARTSERVICES"] = _ba.Variables.TryGetValue("STARTSERVICES", out var obj) ? (long)obj : (!IsConfigurationValid || IgnoreExistingConfiguration ? 0 : 1);
        }

        protected virtual bool OnCheckExistingVersion()
        {
            return true;
        }

        /// <summary>
        /// Looks up a feature of the single installable package by exact ID. Enumerable.Single
        /// requires exactly one installable package and exactly one feature with that ID.
        /// </summary>
        public Feature GetFeature(string id)
        {
            var package = _ba.Packages.Single(x => x.IsInstallable);
            if (package == null)
            {
                return null;
            }
            return package.Features.Single(x => x.Id == id);
        }

        /// <summary>
        /// Applies a checkbox change to the feature's planned state. UpdateState then re-evaluates
        /// Next, whose delegates read SelectedIds and ValidateFeatures.
        /// </summary>
        public virtual void UpdateFeature(string id, bool isSelected)
        {
            var feature = GetFeature(id);
            if (feature == null)
            {
                return;
            }
            // Selected means installed locally and unselected means absent. No other feature state
            // is produced here.
            feature.PlannedState = isSelected ? FeatureState.Local : FeatureState.Absent;
            UpdateState();
        }
        /// <summary>
        /// Unselecting is always allowed. Selecting is refused at the first failed test of the
        /// feature, after an error dialog shows that test's message with the feature name.
        /// </summary>
        public virtual bool CanUpdateFeature(string id, bool isSelected)
        {
            // A feature that is being unselected never has its tests checked.
            if (isSelected)
            {
                var feature = GetFeature(id);
                if (feature != null)
                {
                    if (feature.Tests != null)
                    {
                        foreach (var test in feature.Tests)
                        {
                            // Only the first failing test is reported before the method returns
                            // false.
                            if (!test.Passed)
                            {
                                DialogUtils.ShowError(string.Format(UiGlobals.ToUi(test.Message)), string.Format(Resources.ComponentSelectionPageView_Error_Format, UiGlobals.ToUi(feature.Name)), Resources.ComponentSelectionPageView_Error_Caption);
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Automatic forwarding never happens while a phase is running. In every other case the
        /// base class decides.
        /// </summary>
        protected override bool CanAutoForward()
        {
            if (IsBusy)
            {
                return false;
            }
            return base.CanAutoForward();
        }

        /// <summary>
        /// Always true here. A derived class can restrict when the port check can run.
        /// </summary>
        protected virtual bool CanExecuteCheckHttpPortCommand()
        {
            return true;
        }

        /// <summary>
        /// Sealed so that help availability always follows whether Help.pdf was found.
        /// </summary>
        protected sealed override bool CanExecuteHelpCommand()
        {
            return _helpFileName != null;
        }

        /// <summary>
        /// Does nothing here. A derived class supplies the actual port check.
        /// </summary>
        protected virtual void ExecuteCheckHttpPortCommand()
        {
        }

        /// <summary>
        /// Opens the help file found by the constructor.
        /// </summary>
        protected override void ExecuteHelpCommand()
        {
            try
            {
                // Any exception raised while starting the process is caught and ignored, so the
                // wizard state is not affected.
                Process.Start(_helpFileName);
            }
            // ReSharper disable once EmptyGeneralCatchClause
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Formats the edition-mismatch message with the edition of the installed product. Detect
        /// completion calls it only when InstalledPackageInfo is non-null.
        /// </summary>
        protected virtual string GetAnotherOemIsInstalledMessage()
        {
            return UiGlobals.ToUi(String.Format(Resources.SetupWizardViewModel_Message_AnotherOemInstalled_Format, 
                _ba.InstalledPackageInfo.Edition));
        }

        protected virtual ExistingData GetExistingData()
        {
            return null;
        }

        /// <summary>
        /// Turns an HRESULT, such as a nonzero Apply status, into the message of the exception that
        /// Marshal.GetExceptionForHR maps it to.
        /// </summary>
        protected string GetMessage(int hResult)
        {
            return Marshal.GetExceptionForHR(hResult).Message;
        }

        /// <summary>
        /// Replaces the step list for the given flow. Each installing flow runs from welcome
        /// through indexed input steps to a required progress step and then a completion step.
        /// IndexGroup counts the indexed steps of a flow from 0. For example, Install gives
        /// LicenseAgreement 0, DestinationFolder 1 and ComponentSelection 2. A flow value with no
        /// case leaves the list empty.
        /// </summary>
        protected virtual void InitializeWizardFlow(SetupWizard.WizardFlow flow)
        {
            // Clears the old flow's steps before the new ones are added, so steps from the two
            // flows never mix.
            _steps.Clear();
            switch (flow)
            {
                case Install.Bootstrapper.SetupWizard.WizardFlow.Modify:
                    // Local counter for IndexGroup numbering. Each post-increment gives the next
                    // indexed step the next number.
                    var modifyGroup = 0;
                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.ModifyWelcome)
                    {
                        CanExecuteNextStepDelegate = () => !IsBusy,
                        CanExecuteCancelDelegate = () => true
                    });

                    // Entering this step unplans failing features and warns about the rest. Next
                    // requires the wizard to be idle, at least one visible feature planned Local,
                    // and no Local feature with a failed test.
                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.ComponentSelection)
                    {
                        EnterDelegate = x => CheckFailedMandatoryFeatures(),
                        CanExecuteNextStepDelegate = () => !IsBusy && SelectedIds.Any() && ValidateFeatures(),
                        CanExecutePreviousStepDelegate = () => !IsBusy,
                        CanExecuteCancelDelegate = () => true,
                        IsIndexed = true,
                        IndexGroup = modifyGroup++
                    });

                    // Entering the progress step flushes values and starts Plan, and Apply follows
                    // from Plan completion. Cancel reaches the engine only while busy in the Apply
                    // phase; a cancel during Detect or Plan triggers no engine request here.
                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.Installing)
                    {
                        EnterDelegate = x => PlanAndApply(LaunchAction.Modify),
                        CanExecuteCancelDelegate = () => !IsForwardOnly,
                        CancelDelegate = () =>
                        {
                            // CurrentPhase is read from the bootstrapper, not from this class's
                            // Phase property.
                            if (IsBusy && _ba.CurrentPhase == Phase.Apply)
                            {
                                _ba.RequestCancel();
                            }
                        },
                        IsRequired = true
                    });

                    // The completion step of the Modify flow.
                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.ModifyCompleted)
                    {
                        EnterDelegate = x => InstallCompleted(),
                        CanExecuteCancelDelegate = () => true
                    });
                    break;
                // The Uninstall flow has no license, folder or component steps. Its progress step
                // starts Plan with the uninstall action.
                case Install.Bootstrapper.SetupWizard.WizardFlow.Uninstall:
                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.ModifyWelcome)
                    {
                        CanExecuteNextStepDelegate = () => !IsBusy,
                        CanExecuteCancelDelegate = () => true
                    });

                    // Decided once, when the steps are built. A later change in availability does
                    // not add or remove the step.
                    if (IsUninstallOptionsAvailable)
                    {
                        _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.UninstallOptions)
                        {
                            CanExecuteNextStepDelegate = () => !IsBusy,
                            CanExecutePreviousStepDelegate = () => !IsBusy,
                            CanExecuteCancelDelegate = () => true
                        });
                    }

                    // In this and the other progress steps, the order of the initializer
                    // assignments does not matter, because each one only sets a property.
                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.Uninstalling)
                    {
                        CanExecuteCancelDelegate = () => !IsForwardOnly,
                        CancelDelegate = () =>
                        {
                            if (IsBusy && _ba.CurrentPhase == Phase.Apply)
                            {
                                _ba.RequestCancel();
                            }
                        },
                        EnterDelegate = x => PlanAndApply(LaunchAction.Uninstall),
                        IsRequired = true
                    });

                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.UninstallCompleted)
                    {
                        CanExecuteCancelDelegate = () => true
                    });
                    break;
                // The flow for a fresh install with no detected existing data.
                case Install.Bootstrapper.SetupWizard.WizardFlow.Install:
                    var installGroup1 = 0;
                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.InstallWelcome)
                    {
                        CanExecuteNextStepDelegate = () => !IsBusy,
                        CanExecuteCancelDelegate = () => true
                    });

                    // Next stays disabled until the agreement is accepted or was implied by a
                    // silent or passive run.
                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.LicenseAgreement)
                    {
                        CanExecuteNextStepDelegate = () => !IsBusy && IsLicenseAgreementAccepted,
                        CanExecutePreviousStepDelegate = () => !IsBusy,
                        CanExecuteCancelDelegate = () => true,
                        IsIndexed = true,
                        IndexGroup = installGroup1++
                    });

                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.DestinationFolder)
                    {
                        CanExecuteNextStepDelegate = () => !IsBusy,
                        CanExecutePreviousStepDelegate = () => !IsBusy,
                        CanExecuteCancelDelegate = () => true,
                        IsIndexed = true,
                        IndexGroup = installGroup1++
                    });

                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.ComponentSelection)
                    {
                        EnterDelegate = x => CheckFailedMandatoryFeatures(),
                        CanExecuteNextStepDelegate = () => !IsBusy && SelectedIds.Any() && ValidateFeatures(),
                        CanExecutePreviousStepDelegate = () => !IsBusy,
                        CanExecuteCancelDelegate = () => true,
                        IsIndexed = true,
                        IndexGroup = installGroup1++
                    });

                    // Entering this step plans and applies the install action.
                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.Installing)
                    {
                        EnterDelegate = x => PlanAndApply(LaunchAction.Install),
                        CanExecuteCancelDelegate = () => !IsForwardOnly,
                        CancelDelegate = () =>
                        {
                            if (IsBusy && _ba.CurrentPhase == Phase.Apply)
                            {
                                _ba.RequestCancel();
                            }
                        },
                        IsRequired = true
                    });

                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.Completed)
                    {
                        EnterDelegate = x => InstallCompleted(),
                        CanExecuteCancelDelegate = () => true
                    });
                    break;
                // Same as Install, with optional license and configuration review steps between
                // the agreement and the destination folder. With both review steps present, the
                // indexes are LicenseAgreement 0, license 1, configuration 2, DestinationFolder 3
                // and ComponentSelection 4.
                case Install.Bootstrapper.SetupWizard.WizardFlow.ExistingDataInstall:
                    var existingDataGroup = 0;
                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.InstallWelcome)
                    {
                        CanExecuteNextStepDelegate = () => !IsBusy,
                        CanExecuteCancelDelegate = () => true
                    });

                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.LicenseAgreement)
                    {
                        CanExecuteNextStepDelegate = () => !IsBusy && IsLicenseAgreementAccepted,
                        CanExecutePreviousStepDelegate = () => !IsBusy,
                        CanExecuteCancelDelegate = () => true,
                        IsIndexed = true,
                        IndexGroup = existingDataGroup++
                    });

                    // Here the license step appears for any detected license when the package
                    // carries a license. The Upgrade flow also requires the license to be usable
                    // and not yet valid.
                    if (_ba.ExistingData?.License != null && _ba.ExistingData.License.IsDetected &&
                        _ba.PackageInfo.HasLicense)
                    {
                        _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.ExistingLicenseDetected)
                        {
                            CanExecuteNextStepDelegate = () => !IsBusy,
                            CanExecutePreviousStepDelegate = () => !IsBusy,
                            CanExecuteCancelDelegate = () => true,
                            EnterDelegate = x =>
                            {
                                // Entering the step shows the detected license. An unusable
                                // license forces IgnoreExistingLicense, so FlushValues writes
                                // IGNORELICENSE=1.
                                StepCaption = _ba.ExistingData.License.Caption;
                                ExistingLicenseInformation = _ba.ExistingData.License.Info;
                                if (!_ba.ExistingData.License.IsUsable)
                                {
                                    // The flag is never reset when the user leaves the step, so
                                    // the forced value remains if they come back.
                                    IgnoreExistingLicense = true;
                                }
                                UpdateState();
                            },
                            OnForward = CheckExistingLicense,
                            IsIndexed = true,
                            IndexGroup = existingDataGroup++
                        });
                    }
                    // The configuration step appears whenever a configuration is detected, whether
                    // or not it is valid.
                    if (_ba.ExistingData?.Configuration != null && _ba.ExistingData.Configuration.IsDetected)
                    {
                        _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.ExistingConfigurationDetected)
                        {
                            CanExecuteNextStepDelegate = () => !IsBusy,
                            CanExecutePreviousStepDelegate = () => !IsBusy,
                            CanExecuteCancelDelegate = () => true,
                            EnterDelegate = x =>
                            {
                                StepCaption = _ba.ExistingData.Configuration.Caption;
                                ExistingConfigurationInformation = _ba.ExistingData.Configuration.Info;
                                if (!_ba.ExistingData.Configuration.IsValid)
                                {
                                    IgnoreExistingConfiguration = true;
                                }
                                UpdateState();
                            },
                            OnForward = () =>
                            {
                                // A valid or undetected configuration passes without a prompt. A
                                // detected, invalid one needs confirmation in the dialog below.
                                if (!IsConfigurationDetected || IsConfigurationValid)
                                {
                                    return true;
                                }
                                // Only a Yes answer lets the wizard move forward. Any other result
                                // keeps the user on this step.
                                return
                                    (DialogResult)DialogUtils.ShowMessageBox(Caption,
                                        Resources.SetupWizardViewModel_EmptyConfig_Question,
                                        Resources.SetupWizardViewModel_EmptyConfig_Text, MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1,
                                        mode: GarvanexMessageBoxViewModel.MessageBoxMode.Modal) == DialogResult.Yes;
                            },
                            IsIndexed = true,
                            IndexGroup = existingDataGroup++
                        });
                    }

                    // The destination folder comes after the review steps and receives the next
                    // index in this flow's numbering.
                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.DestinationFolder)
                    {
                        CanExecuteNextStepDelegate = () => !IsBusy,
                        CanExecutePreviousStepDelegate = () => !IsBusy,
                        CanExecuteCancelDelegate = () => true,
                        IsIndexed = true,
                        IndexGroup = existingDataGroup++
                    });

                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.ComponentSelection)
                    {
                        EnterDelegate = x => CheckFailedMandatoryFeatures(),
                        CanExecuteNextStepDelegate = () => !IsBusy && SelectedIds.Any() && ValidateFeatures(),
                        CanExecutePreviousStepDelegate = () => !IsBusy,
                        CanExecuteCancelDelegate = () => true,
                        IsIndexed = true,
                        IndexGroup = existingDataGroup++
                    });

                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.Installing)
                    {
                        EnterDelegate = x => PlanAndApply(LaunchAction.Install),
                        CanExecuteCancelDelegate = () => !IsForwardOnly,
                        CancelDelegate = () =>
                        {
                            if (IsBusy && _ba.CurrentPhase == Phase.Apply)
                            {
                                _ba.RequestCancel();
                            }
                        },
                        IsRequired = true
                    });

                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.ExistingDataCompleted)
                    {
                        EnterDelegate = x => InstallCompleted(),
                        CanExecuteCancelDelegate = () => true
                    });
                    break;
                // The Upgrade flow has no DestinationFolder step, so INSTALLFOLDER keeps the value
                // the bootstrapper supplied at construction.
                case Install.Bootstrapper.SetupWizard.WizardFlow.Upgrade:
                    var upgradeGroup = 0;
                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.UpgradeWelcome)
                    {
                        CanExecuteNextStepDelegate = () => !IsBusy,
                        CanExecuteCancelDelegate = () => true
                    });

                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.LicenseAgreement)
                    {
                        CanExecuteNextStepDelegate = () => !IsBusy && IsLicenseAgreementAccepted,
                        CanExecutePreviousStepDelegate = () => !IsBusy,
                        CanExecuteCancelDelegate = () => true,
                        IsIndexed = true,
                        IndexGroup = upgradeGroup++
                    });

                    // The license step appears only when the license is detected, usable and not
                    // yet valid, and the package has a license. A detected license that is already
                    // valid therefore skips the step.
                    if (_ba.ExistingData?.License != null && _ba.ExistingData.License.IsDetected &&
                        _ba.ExistingData.License.IsUsable && !_ba.ExistingData.License.IsValid &&
                        _ba.PackageInfo.HasLicense)
                    {
                        _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.ExistingLicenseDetected)
                        {
                            CanExecuteNextStepDelegate = () => !IsBusy,
                            CanExecutePreviousStepDelegate = () => !IsBusy,
                            CanExecuteCancelDelegate = () => true,
                            EnterDelegate = x =>
                            {
                                StepCaption = _ba.ExistingData.License.Caption;
                                ExistingLicenseInformation = _ba.ExistingData.License.Info;
                                if (!_ba.ExistingData.License.IsUsable)
                                {
                                    IgnoreExistingLicense = true;
                                }
                                UpdateState();
                            },
                            OnForward = CheckExistingLicense,
                            IsIndexed = true,
                            IndexGroup = upgradeGroup++
                        });
                    }

                    // The configuration step appears only for a detected configuration that is
                    // invalid. A valid configuration is carried over with no step.
                    if (_ba.ExistingData?.Configuration != null && _ba.ExistingData.Configuration.IsDetected &&
                        !_ba.ExistingData.Configuration.IsValid)
                    {
                        _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.ExistingConfigurationDetected)
                        {
                            CanExecuteNextStepDelegate = () => !IsBusy,
                            CanExecutePreviousStepDelegate = () => !IsBusy,
                            CanExecuteCancelDelegate = () => true,
                            EnterDelegate = x =>
                            {
                                StepCaption = _ba.ExistingData.Configuration.Caption;
                                ExistingConfigurationInformation = _ba.ExistingData.Configuration.Info;
                                if (!_ba.ExistingData.Configuration.IsValid)
                                {
                                    IgnoreExistingConfiguration = true;
                                }
                                UpdateState();
                            },
                            OnForward = () =>
                            {
                                if (!IsConfigurationDetected || IsConfigurationValid)
                                {
                                    return true;
                                }

                                return
                                    (DialogResult)DialogUtils.ShowMessageBox(Caption,
                                        Resources.SetupWizardViewModel_EmptyConfig_Question,
                                        Resources.SetupWizardViewModel_EmptyConfig_Text, MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1,
                                        mode: GarvanexMessageBoxViewModel.MessageBoxMode.Modal) == DialogResult.Yes;
                            },
                            IsIndexed = true,
                            IndexGroup = upgradeGroup++
                        });
                    }

                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.ComponentSelection)
                    {
                        EnterDelegate = x => CheckFailedMandatoryFeatures(),
                        CanExecuteNextStepDelegate = () => !IsBusy && SelectedIds.Any() && ValidateFeatures(),
                        CanExecutePreviousStepDelegate = () => !IsBusy,
                        CanExecuteCancelDelegate = () => true,
                        IsIndexed = true,
                        IndexGroup = upgradeGroup++
                    });

                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.Installing)
                    {
                        EnterDelegate = x => PlanAndApply(LaunchAction.Install),
                        CanExecuteCancelDelegate = () => !IsForwardOnly,
                        CancelDelegate = () =>
                        {
                            if (IsBusy && _ba.CurrentPhase == Phase.Apply)
                            {
                                _ba.RequestCancel();
                            }
                        },
                        IsRequired = true
                    });

                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.UpgradeCompleted)
                    {
                        EnterDelegate = x => InstallCompleted(),
                        CanExecuteCancelDelegate = () => true
                    });
                    break;
                // A single error step that shows ErrorCaption, ErrorHeader and ErrorMessage. It
                // has no Next or Cancel delegates.
                case Install.Bootstrapper.SetupWizard.WizardFlow.UnableToInstall:
                    _steps.Add(new SetupWizardStep(SetupWizard.SetupWizardStepViewKind.AnotherVersionDetected)
                    {
                        IsRequired = true
                    });
                    break;
            }
        }

        protected void InstallCompleted()
        {
        }

        /// <summary>
        /// Hook for checking a usable license that is not yet valid. Returning false keeps the
        /// wizard on the license step, and an exception counts as passing.
        /// </summary>
        protected virtual bool OnCheckLicense()
        {
            return true;
        }
        
        protected virtual bool OnCheckFreeLicense()
        {
            return true;
        }

        /// <summary>
        /// Closing without acceptance records a user exit, overwriting any earlier status. An
        /// accepted close keeps the status as it is.
        /// </summary>
        protected override void OnClosed(ClosedEventArgs e)
        {
            if (!e.IsAccepted)
            {
                Status = MsiExitCode.ERROR_INSTALL_USEREXIT;
            }
            base.OnClosed(e);
        }

        /// <summary>
        /// Raises FeaturesChanged with this view model as sender. When there are no subscribers,
        /// nothing happens.
        /// </summary>
        protected void OnFeaturesChanged(FeatureEventArgs e)
        {
            FeaturesChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Decides whether the license step may move forward. An ignored license passes. A free
        /// license sets IgnoreExistingLicense and defers to OnCheckFreeLicense. A non-free license
        /// that is unusable, or already valid, passes without a hook call. Otherwise OnCheckLicense
        /// decides. An exception from either hook counts as passing.
        /// </summary>
        private bool CheckExistingLicense()
        {
            if (IgnoreExistingLicense)
            {
                return true;
            }
            if (IsLicenseFree)
            {
                try
                {
                    // The ignore flag is set before the hook runs. It therefore stays true even
                    // when the hook returns false or throws.
                    IgnoreExistingLicense = true;
                    return OnCheckFreeLicense();
                }
                catch
                {
                    return true;
                }
            }
            else
            {
                // An unusable non-free license is not checked here. The step's Enter delegate has
                // already forced IgnoreExistingLicense for it.
                if (!IsLicenseUsable)
                {
                    return true;
                }
                if (_ba.ExistingData.License.IsValid)
                {
                    return true;
                }
                
                try
                {
                    // Reached only for a usable license that is not yet valid, the same case in
                    // which the Upgrade flow adds the step.
                    return OnCheckLicense();
                }
                catch
                {
                    return true;
                }
            }
        }

        protected virtual void OnCheckFeatures()
        {
        }

        
        /// <summary>
        /// Runs on entering ComponentSelection. It calls the feature hook, unplans failing features
        /// the user can edit, warns about Local features that still fail, and refreshes the wizard
        /// state.
        /// </summary>
        private void CheckFailedMandatoryFeatures()
        {
            try
            {
                // An exception from the hook is logged and does not stop the steps that follow.
                OnCheckFeatures();
            }
            catch (Exception ex)
            {
                // We can ignore this.
                _ba.Log(ex.ToString(), LogLevel.Error, nameof(CheckFailedMandatoryFeatures));
            }
            // Only visible, editable features are set to Absent. Hidden or locked features that
            // fail stay planned and are caught by the check below.
            UnplanFailedFeatures();
            // After unplanning, a failure can only come from features the user cannot change. The
            // warning is skipped in silent runs, but Next still stays disabled through
            // ValidateFeatures.
            if (!ValidateFeatures())
            {
                if (_ba.Command.Display != Display.None)
                {
                    WarnFailedFeatures();
                }
            }
            UpdateState();
        }

        /// <summary>
        /// Answers the engine's files-in-use callback by showing the processes and asking whether
        /// to abort, retry or ignore. The answer is written to e.Result.
        /// </summary>
        private void OnExecuteFilesInUse(object sender, ExecuteFilesInUseEventArgs e)
        {
            // After one Retry answer, the next callback retries without showing the dialog and
            // resets the counter. The dialog therefore appears again only if the files are still
            // in use on the following check.
            if (_retryCount != 0)
            {
                _retryCount = 0;
                e.Result = Result.Retry; // looks like it was a false positive, let's show the UAC prompt again
                return;
            }

            // Files arrives as pairs: a process ID at an even index, followed by its display text.
            var files = new List<string>();
            // The loop steps by two, one pair at a time. Pairs whose ID is blank are skipped.
            for (var i = 0; i < e.Files.Count; i += 2)
            {
                if (!string.IsNullOrWhiteSpace(e.Files[i]))
                {
                    // The ID is appended only when the text does not already contain it. For
                    // example, "1234" with "app.exe" gives "app.exe (Process Id: 1234)", while
                    // "1234" with "app.exe (1234)" stays as it is.
                    files.Add(!e.Files[i + 1].Contains(e.Files[i])
                        ? $"{e.Files[i + 1]} (Process Id: {e.Files[i]})"
                        : e.Files[i + 1]);
                }
            }

            var message = string.Join(Environment.NewLine, files);
            // Modal three-button dialog whose message lists one process per line.
            var result = (DialogResult)DialogUtils.ShowMessageBox(Caption, Resources.SetupWizardViewModel_OnExecuteFilesInUse_MessageHeader, String.Format(Resources.SetupWizardViewModel_OnExecuteFilesInUse_MessageTextFormat, message), MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, mode: GarvanexMessageBoxViewModel.MessageBoxMode.Modal);
            // Abort and Retry are mapped explicitly. Any other result, including Ignore or closing
            // the dialog, continues past the files in use.
            switch (result)
            {
                case DialogResult.Abort:
                    e.Result = Result.Abort; // tell MSI the user chose abort.
                    break;

                case DialogResult.Retry:
                    e.Result = Result.Retry; // ask MSI to try checking files in use again.
                    _retryCount += 1;
                    break;

                default:
                    e.Result = Result.Ignore; // tell MSI to ignore the files in use and continue.
                    break;
            }
        }

        /// <summary>
        /// Stores the engine's percentage clamped to 0 through 100, then updates the progress
        /// display and wizard state. For example, -5 becomes 0, 130 becomes 100 and 42 stays 42.
        /// </summary>
        private void OnInstallProgress(object sender, InstallProgressEventArgs e)
        {
            _progress = (e.ProgressPercentage >= 0 && e.ProgressPercentage <= 100) ? e.ProgressPercentage : 0;
            if (e.ProgressPercentage < 0)
            {
                _progress = 0;
            }
            else if (e.ProgressPercentage > 100)
            {
                _progress = 100;
            }
            else
            {
                _progress = e.ProgressPercentage;
            }
            // UpdateProgress publishes the clamped value, and UpdateState re-evaluates the step
            // delegates.
            UpdateProgress();
            UpdateState();
        }

        /// <summary>
        /// Every Detect, Plan or Apply start marks the wizard busy and resets progress and the
        /// files-in-use retry counter.
        /// </summary>
        private void OnPhaseBegin(object sender, PhaseBeginEventArgs e)
        {
            _progress = 0;
            _retryCount = 0;
            IsBusy = true;
            UpdateProgress();
            UpdateState();
        }

        /// <summary>
        /// Central handler for phase completion. Detect chooses or corrects the flow, Plan starts
        /// Apply when requested, and Apply advances to the next step or reports the failure. Any
        /// exception raised here switches to UnableToInstall with the exception's message, and
        /// UpdateState runs in every case.
        /// </summary>
        private void OnPhaseComplete(object sender, PhaseCompletedEventArgs e)
        {
            try
            {
                // Phase and Status are recorded before the switch, so they reflect this completion
                // even if handling it throws.
                Phase = e.Phase;
                // The raw engine status becomes the exit code, replacing any earlier value. The
                // error branches below may overwrite it again.
                Status = (MsiExitCode) e.Status;
                switch (e.Phase)
                {
                    // Runs once detection has finished, when the installed product information is
                    // known.
                    case Phase.Detect:
                        // Tests and the feature grid are skipped only for a silent uninstall.
                        // Every other combination runs them.
                        if (_ba.Command.Display != Display.None || _ba.Command.Action != LaunchAction.Uninstall)
                        {
                            RunTests();
                        }

                        // An uninstall with neither installed package information nor a registered
                        // bundle cannot proceed. Any other uninstall leaves the flow unchanged.
                        if (_ba.Command.Action == LaunchAction.Uninstall)
                        {
                            if (_ba.InstalledPackageInfo == null && !_isWixBundleInstalled)
                            {
                                ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_ProductNotInstalled;
                                ErrorMessage = UiGlobals.ToUi(Resources.SetupWizardViewModel_MessageCaption_ProductNotInstalled);
                                ErrorHeader = UiGlobals.ToUi(Resources.SetupWizardViewModel_Message_WelcomeToWizard);
                                Status = MsiExitCode.ERROR_PRODUCT_UNINSTALLED;
                                WizardFlow = SetupWizard.WizardFlow.UnableToInstall;
                            }
                        }
                        else if (!ValidatePackage(out var validationMessage) && WizardFlow != SetupWizard.WizardFlow.Uninstall && WizardFlow != SetupWizard.WizardFlow.UnableToInstall)
                        {
                            // Reached when a package test failed and no uninstall or error flow is
                            // set. The joined test messages become the error text.
                            ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_InstallationCannotContinue;
                            ErrorMessage = UiGlobals.ToUi(validationMessage);
                            ErrorHeader = UiGlobals.ToUi(Resources.SetupWizardViewModel_Message_WelcomeToWizard);
                            Status = MsiExitCode.ERROR_INSTALL_FAILURE;
                            WizardFlow = SetupWizard.WizardFlow.UnableToInstall;
                        }
                        else if (_isWixBundleInstalled)
                        {
                            // A registered bundle leads to Uninstall, unless an error flow is
                            // already set or the flow is already Uninstall.
                            if (WizardFlow != SetupWizard.WizardFlow.Uninstall &&
                                WizardFlow != SetupWizard.WizardFlow.UnableToInstall)
                            {
                                WizardFlow = SetupWizard.WizardFlow.Uninstall;
                            }
                        }
                        else if (_ba.InstalledPackageInfo != null)
                        {
                            // Checks run in this order: edition, package type, platform, then
                            // version. The first mismatch blocks the install with
                            // ERROR_PRODUCT_VERSION. An edition mismatch is accepted when the
                            // installed edition equals the package's OldEdition or cross-OEM
                            // upgrades are allowed.
                            if (_ba.InstalledPackageInfo.Edition != _ba.PackageInfo.Edition &&
                                _ba.InstalledPackageInfo.Edition != _ba.PackageInfo.OldEdition &&
                                !_ba.CrossOemUpgradeAllowed)
                            {
                                ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_AnotherVersionDetected;
                                ErrorMessage = GetAnotherOemIsInstalledMessage();
                                ErrorHeader = UiGlobals.ToUi(Resources.SetupWizardViewModel_Message_WelcomeToWizard);
                                Status = MsiExitCode.ERROR_PRODUCT_VERSION;
                                WizardFlow = SetupWizard.WizardFlow.UnableToInstall;
                            }
                            else if (_ba.InstalledPackageInfo.PackageType != _ba.PackageInfo.PackageType)
                            {
                                ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_AnotherVersionDetected;
                                ErrorMessage = UiGlobals.ToUi(Resources.SetupWizardViewModel_Message_AnotherEditionInstalled);
                                ErrorHeader = UiGlobals.ToUi(Resources.SetupWizardViewModel_Message_WelcomeToWizard);
                                Status = MsiExitCode.ERROR_PRODUCT_VERSION;
                                WizardFlow = SetupWizard.WizardFlow.UnableToInstall;
                            }
                            else if (_ba.InstalledPackageInfo.Platform != _ba.PackageInfo.Platform)
                            {
                                ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_AnotherVersionDetected;
                                ErrorMessage = UiGlobals.ToUi(Resources.SetupWizardViewModel_Message_IncomaptiblePlatformInstalled);
                                ErrorHeader = UiGlobals.ToUi(Resources.SetupWizardViewModel_Message_WelcomeToWizard);
                                Status = MsiExitCode.ERROR_PRODUCT_VERSION;
                                WizardFlow = SetupWizard.WizardFlow.UnableToInstall;
                            }
                            else if (_ba.InstalledPackageInfo.MsiVersion > _ba.PackageInfo.MsiVersion)
                            {
                                // An installed version newer than the package, for example
                                // installed 2.1 and package 2.0, blocks the install.
                                ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_AnotherVersionDetected;
                                ErrorMessage = UiGlobals.ToUi(Resources.SetupWizardViewModel_Message_NewerVersionInstalled);
                                ErrorHeader = UiGlobals.ToUi(Resources.SetupWizardViewModel_Message_WelcomeToWizard);
                                Status = MsiExitCode.ERROR_PRODUCT_VERSION;
                                WizardFlow = SetupWizard.WizardFlow.UnableToInstall;
                            }
                            else if (_ba.InstalledPackageInfo.MsiVersion == _ba.PackageInfo.MsiVersion)
                            {
                                // An equal version is also blocked. This code never reaches a
                                // reinstall or repair of the same version.
                                ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_AnotherVersionDetected;
                                ErrorMessage = UiGlobals.ToUi(Resources.SetupWizardViewModel_Message_AnotherVersionInstalled);
                                ErrorHeader = UiGlobals.ToUi(Resources.SetupWizardViewModel_Message_WelcomeToWizard);
                                Status = MsiExitCode.ERROR_PRODUCT_VERSION;
                                WizardFlow = SetupWizard.WizardFlow.UnableToInstall;
                            }
                            else if (_ba.InstalledPackageInfo.MsiVersion != null)
                            {
                                // Reached when the installed version is lower, for example
                                // installed 2.0 and package 2.1. Install and ExistingDataInstall
                                // become Upgrade, while other flows are left unchanged.
                                if (WizardFlow == SetupWizard.WizardFlow.Install ||
                                    WizardFlow == SetupWizard.WizardFlow.ExistingDataInstall)
                                {
                                    WizardFlow = SetupWizard.WizardFlow.Upgrade;
                                }
                            }
                        }
                        // Clears the busy flag only when the Detect branch finishes without an
                        // exception.
                        IsBusy = false;
                        break;

                    // Plan completion. IsBusy stays true when Apply follows, so the progress step
                    // stays locked across both phases.
                    case Phase.Plan:
                        // Apply starts only when Plan succeeded with status 0 and PlanAndApply
                        // requested it. A failed Plan just clears the busy flag.
                        if (e.Status == 0 && _applyAfterPlan)
                        {
                            // Apply is called with a zero parent window handle.
                            _ba.Engine.Apply(IntPtr.Zero);
                        }
                        else
                        {
                            IsBusy = false;
                        }
                        break;

                    // Apply completion records the restart outcome, ends the Plan-then-Apply
                    // request, and either moves forward or shows the error flow.
                    case Phase.Apply:
                        // This is the only place ApplyRestart is set.
                        ApplyRestart = e.Restart;
                        _applyAfterPlan = false;
                        // Only RestartRequired shows this warning, and only outside silent runs.
                        // Other restart values pass without a dialog.
                        if (e.Restart == ApplyRestart.RestartRequired)
                        {
                            if (_ba.Command.Display != Display.None)
                            {
                                _ba.Log($"ShowWarning1: Thread.ManagedThreadId: {Thread.CurrentThread.ManagedThreadId}", LogLevel.Standard, nameof(OnPhaseComplete));
                                DialogUtils.ShowWarning(Caption,
                                    Resources.SetupWizardViewModel_OnRestartRequired_MessageHeader,
                                    Resources.SetupWizardViewModel_RebootRequiredToProceed_MessageText);
                            }
                        }
                        // Busy is cleared before moving on, so the next step's delegates see an
                        // idle wizard.
                        IsBusy = false;
                        // Status 0 advances to the following step, which is the completion step in
                        // every installing flow.
                        if (e.Status == 0)
                        {
                            ExecuteNextCommand();
                        }
                        else
                        {
                            // A nonzero status is shown as the system message for that HRESULT.
                            ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_InstallationCannotContinue;
                            ErrorMessage = GetMessage(e.Status);
                            ErrorHeader = UiGlobals.ToUi(Resources.SetupWizardViewModel_Message_InstallationFailed);
                            WizardFlow = SetupWizard.WizardFlow.UnableToInstall;
                        }
                        break;
                }
            }
            catch (Exception exception)
            {
                // Any exception raised while handling a phase becomes the error message, with the
                // failed-installation header.
                ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_InstallationCannotContinue;
                ErrorMessage = exception.Message;
                ErrorHeader = UiGlobals.ToUi(Resources.SetupWizardViewModel_Message_InstallationFailed);
                WizardFlow = SetupWizard.WizardFlow.UnableToInstall;
            }
            // Runs after every completion, including the error path, so the command states reflect
            // the new IsBusy and flow.
            UpdateState();
        }

        /// <summary>
        /// Does nothing here, and is attached only outside silent runs. A derived class can handle
        /// the missing-source callback.
        /// </summary>
        protected virtual void OnResolveSource(object sender, ResolveSourceEventArgs e)
        {
        }

        /// <summary>
        /// Asks whether to restart now or later and writes the answer to e.Restart: Yes means
        /// restart now. The event is attached only outside silent runs.
        /// </summary>
        private void OnRestartRequired(object sender, RestartRequiredEventArgs e)
        {
            _ba.Log($"OnRestartRequired: Thread.ManagedThreadId: {Thread.CurrentThread.ManagedThreadId} Ba:{_ba.GetHashCode()} CurrentPhase:{_ba.CurrentPhase} Engine:{_ba.Engine.GetHashCode()}", LogLevel.Standard, nameof(OnRestartRequired));
            try
            {
                // The Yes and No buttons are given the reboot-now and reboot-later labels, so the
                // answer maps directly to the restart flag.
                var result = DialogUtils.ShowMessageBox(Caption,
                    Resources.SetupWizardViewModel_OnRestartRequired_MessageHeader,
                    Resources.SetupWizardViewModel_OnRestartRequired_MessageText,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, customOptions: new Dictionary<DialogResult, string>
                    {
                        { DialogResult.Yes, Resources.SetupWizardViewModel_OnRestartRequired_RebootNow },
                        { DialogResult.No, Resources.SetupWizardViewModel_OnRestartRequired_Manually_reboot_later }
                    }, mode: GarvanexMessageBoxViewModel.MessageBoxMode.Modal);
                e.Restart = ((DialogResult) result == DialogResult.Yes);
            }
            catch (Exception exception)
            {
                // A failing dialog is logged with its full exception text and then rethrown to the
                // caller.
                _ba.Log(exception.ToString(), LogLevel.Error, nameof(OnRestartRequired));
                throw;
            }
        }

        /// <summary>
        /// Starts the Plan half of the Plan-then-Apply sequence for the given action.
        /// OnPhaseComplete then calls Apply.
        /// </summary>
        private void PlanAndApply(LaunchAction launchAction)
        {
            // Our goal is to Apply after Plan, but we have to flush the values that the user
            // has set in the UI before the Plan begins on another thread.
            FlushValues();
            // Recorded so that UpdateProgress can pick the uninstalling or installing text during
            // the phases that follow.
            _launchAction = launchAction;
            // Set before Plan starts, so the flag is already in place when the Plan completion
            // event is handled.
            _applyAfterPlan = true;
            // Plan is the last step here. Everything the engine reads must already be flushed
            // before this call.
            _ba.Engine.Plan(launchAction);
        }

        
        /// <summary>
        /// Rebuilds the locale list from the bootstrapper's LCIDs. Each entry pairs the original
        /// LCID with a display name. Change events are suspended while the list is rebuilt.
        /// </summary>
        private void RefreshLocales(BindingList<ILookupEntry> locales)
        {
            using (locales.SuspendListChangedEvents())
            {
                locales.Clear();
                // The order of the list follows the bootstrapper's LCID order.
                foreach (var lcid in _ba.Lcids)
                {
                    try
                    {
                        // GetCultureInfo throws CultureNotFoundException for an LCID it does not
                        // know, and the catch below skips that LCID.
                        var cultureInfo = CultureInfo.GetCultureInfo(lcid);
                        // Uses the same parent walk as the InstallLocale setter. For example, 1033
                        // keeps en-US and shows its display name.
                        while (!Equals(cultureInfo.Parent, CultureInfo.InvariantCulture) &&
                               cultureInfo.Parent.LCID == lcid)
                        {
                            cultureInfo = cultureInfo.Parent;
                        }

                        // The entry keeps the original LCID even when the display name comes from
                        // a parent culture.
                        var entry = new LookupEntry<int>(lcid, cultureInfo.DisplayName);
                        locales.Add(entry);
                    }
                    catch
                    {
                        // don't add what we don't support
                    }
                }
            }
        }

        /// <summary>
        /// Runs the package tests, then rebuilds the feature grid and runs the tests of each
        /// feature. Tests already present are kept rather than run again, so repeating Detect
        /// reuses the earlier results.
        /// </summary>
        private void RunTests()
        {
            // Enumerable.Single requires exactly one installable package.
            var package = _ba.Packages.Single(x => x.IsInstallable);
            // The package-level tests are filled here. ValidatePackage reads them right after this
            // method in Detect handling.
            if (package != null && package.Tests == null)
            {
                package.Tests = _ba.RunTests(package.TestListType);
            }
            // The grid is cleared and refilled with change events suspended.
            using (_features.SuspendListChangedEvents())
            {
                _features.Clear();
                if (package == null)
                {
                    return;
                }

                // Uses the parent-first order, so each grid row's parent row is already present
                // when the row is added.
                foreach (var feature in GetOrderderedFeatures(package))
                {
                    // Hidden features get no row but still have their tests run below, so
                    // ValidateFeatures can also fail on them.
                    if (feature.IsVisible)
                    {
                        var item = new ComponentGridItem(feature.Id)
                        {
                            ParentId = feature.ParentId,
                            Text = String.Format(Resources.SetupWizardViewModel_TreeListItem_Text_Format, UiGlobals.ToUi(feature.Name)),
                            IsEnabled = feature.IsEditable,
                            IsSelected = feature.PlannedState == FeatureState.Local,
                        };
                        _features.Add(item);
                        _ba.Log($"Created gridItem {item.Id}: IsSelected={item.IsSelected}", LogLevel.Standard, nameof(RunTests));
                    }
                    // Every feature ends up with a Tests list, which UnplanFailedFeatures,
                    // ValidateFeatures and WarnFailedFeatures depend on.
                    if (feature.Tests == null)
                    {
                        feature.Tests = _ba.RunTests(feature.TestListType);
                    }
                }
            }
        }

        
        /// <summary>
        /// Handles exceptions raised by step delegates. Errors raised while leaving a step are
        /// marked handled and ignored. Any other error switches to UnableToInstall with the
        /// exception's message.
        /// </summary>
        private void SetupWizardViewModel_StepError(object sender, StepErrorEventArgs e)
        {
            // HasFlag matches any stage value that includes Leave.
            if (e.Stage.HasFlag(Stage.Leave))
            {
                e.Handled = true;
                return;
            }
            // The same triple of error texts is used for Apply failures.
            ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_InstallationCannotContinue;
            ErrorMessage = e.Exception.Message;
            ErrorHeader = UiGlobals.ToUi(Resources.SetupWizardViewModel_Message_InstallationFailed);
            WizardFlow = SetupWizard.WizardFlow.UnableToInstall;
            e.Handled = true;
        }

        /// <summary>
        /// A finished package clears the current ID and refreshes progress and command state.
        /// </summary>
        private void synchronizedWixHandler_ExecuteComplete(object sender, ExecuteCompleteEventArgs e)
        {
            _currentPackageId = null;
            UpdateProgress();
            UpdateState();
        }

        /// <summary>
        /// Records the package that started and refreshes progress and command state.
        /// </summary>
        private void synchronizedWixHandler_ExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
        {
            _currentPackageId = e.PackageId;
            UpdateProgress();
            UpdateState();
        }

        
        /// <summary>
        /// Sets every visible, editable feature with a failing test to Absent and raises
        /// FeaturesChanged for each one. Each feature's Tests must already be set, as RunTests does
        /// during Detect.
        /// </summary>
        private void UnplanFailedFeatures()
        {
            var package = _ba.Packages.Single(x => x.IsInstallable);
            if (package == null)
            {
                return;
            }
            // The query is deferred. It runs when the loop enumerates it, so features are checked
            // and unplanned one at a time.
            var failedMandatoryFeatures = package
                .Features
                .Where(x => x.Tests.Any(t => !t.Passed))
                .Where(x => x.IsEditable && x.IsVisible);
            foreach (var feature in failedMandatoryFeatures)
            {
                feature.PlannedState = FeatureState.Absent;
                OnFeaturesChanged(new FeatureEventArgs(feature));
            }
        }

        /// <summary>
        /// Chooses the uninstalling or installing format according to the last launch action and
        /// publishes the current clamped percentage.
        /// </summary>
        private void UpdateProgress()
        {
            var currentPackageId = string.Empty;
            if (_launchAction == LaunchAction.Uninstall)
            {
                ProgressMessage = string.Format(Garvanex.Properties.Resources.UpdateProgress_Uninstalling_Format, currentPackageId);
            }
            else
            {
                ProgressMessage = string.Format(Garvanex.Properties.Resources.UpdateProgress_Installing_Format, currentPackageId);
            }
            // Takes the value that OnInstallProgress or OnPhaseBegin last stored.
            ProgressPercentage = _progress;
        }

        /// <summary>
        /// Returns false when any feature planned Local has a failing test, whether it is visible
        /// or hidden. ComponentSelection's Next and the warning in CheckFailedMandatoryFeatures
        /// depend on this result.
        /// </summary>
        private bool ValidateFeatures()
        {
            var package = _ba.Packages.Single(x => x.IsInstallable);
            if (package != null)
            {
                // The check uses PlannedState only. Unplanned failing features never cause a false
                // result.
                var failedMandatoryFeatures =
                    package.Features.Any(x => x.PlannedState == FeatureState.Local && x.Tests.Any(t => !t.Passed));
                if (failedMandatoryFeatures)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false with the failed package test messages joined by blank lines. Otherwise it
        /// returns true with a null message. The package's Tests must be set, as RunTests does
        /// during Detect.
        /// </summary>
        private bool ValidatePackage(out string message)
        {
            var package = _ba.Packages.Single(x => x.IsInstallable);
            if (package != null)
            {
                // The query is deferred and is used only to check whether any test failed.
                var messages = package.Tests.Where(x => !x.Passed).Select(x => x.Message);
                if (messages.Any())
                {
                    // For example, two failed tests with messages M1 and M2 give M1, a blank line,
                    // then M2.
                    message =
                        string.Join(Environment.NewLine + Environment.NewLine,
                            package.Tests.Where(x => !x.Passed)
                                .Select(t => string.Join(Environment.NewLine + Environment.NewLine, t.Message)));
                    return false;
                }
            }
            message = null;
            return true;
        }

        /// <summary>
        /// Collects the failure messages of every Local feature with a failing test, separates them
        /// with blank lines, and shows them in one error dialog.
        /// </summary>
        private void WarnFailedFeatures()
        {
            var package = _ba.Packages.Single(x => x.IsInstallable);
            if (package != null)
            {
                // Uses the same selection as ValidateFeatures, so the dialog lists exactly the
                // features that keep Next disabled.
                var failedMandatoryFeatures =
                    package.Features.Where(
                        x => x.PlannedState == FeatureState.Local && x.Tests.Any(t => !t.Passed));
                var message =
                    string.Join(Environment.NewLine + Environment.NewLine,
                        failedMandatoryFeatures.Select(
                            f =>
                                string.Join(Environment.NewLine + Environment.NewLine,
                                    f.Tests.Where(t => !t.Passed).Select(x => x.Message))));
                // The dialog is shown even when the message is empty. CheckFailedMandatoryFeatures
                // calls this method only after ValidateFeatures returned false.
                DialogUtils.ShowError(String.Format(UiGlobals.ToUi(message)), Resources.SetupWizardViewModel_Error_Header, Resources.SetupWizardViewModel_Error_Caption);
            }
        }

        /*
         * Explicit Interface Member Implementations.
         */
        WizardStep ISetupWizardViewModel.DisplayStep
        {
            // These explicit members expose the base wizard's step, navigation and commands
            // through ISetupWizardViewModel without widening the public surface of this class.
            get { return base.DisplayStep; }
        }

        WizardStep ISetupWizardViewModel.CurrentStep
        {
            get { return base.CurrentStep; }
        }

        int ISetupWizardViewModel.CurrentStepIndex
        {
            get { return base.CurrentStepIndex; }
        }

        IReadOnlyCollection<WizardStep> ISetupWizardViewModel.Steps
        {
            get { return base.Steps; }
        }

        ICommand ISetupWizardViewModel.NextCommand
        {
            get { return base.NextCommand; }
        }
        
        ICommand ISetupWizardViewModel.PreviousCommand
        {
            get { return base.PreviousCommand; }
        }

        ICommand ISetupWizardViewModel.CancelCommand
        {
            get { return base.CancelCommand; }
        }

        ICommand ISetupWizardViewModel.ExitCommand
        {
            get { return ExitCommand; }
        }

        ICommand ISetupWizardViewModel.HelpCommand
        {
            get { return HelpCommand; }
        }

        /// <summary>
        /// Relays bootstrapper events to the SynchronizationContext captured when the relay is
        /// created. Detect, Plan and Apply begin and complete events are merged into PhaseBegin and
        /// PhaseComplete, tagged with their phase. All other events are forwarded with their
        /// original arguments.
        /// </summary>
        private class SynchronizedWixHandler
        {
            /// <summary>
            /// Captured during construction, that is, on the thread that creates the outer view
            /// model.
            /// </summary>
            private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;

            /// <summary>
            /// Subscribes to every relayed bootstrapper event. No code here unsubscribes, so the
            /// subscriptions last as long as the bootstrapper.
            /// </summary>
            public SynchronizedWixHandler(DvrBootstrapperApplication ba)
            {
                ba.DetectBegin += BaDetectBegin;
                ba.DetectComplete += BaDetectComplete;
                ba.PlanBegin += BaPlanBegin;
                ba.PlanComplete += BaPlanComplete;
                ba.ApplyBegin += BaApplyBegin;
                ba.ApplyComplete += BaApplyComplete;
                ba.ExecuteFilesInUse += BaExecuteFilesInUse;
                ba.RestartRequired += BaRestartRequired;
                ba.ExecutePackageBegin += BaExecutePackageBegin;
                ba.ExecuteComplete += BaExecuteComplete;
                ba.ExecuteMsiMessage += BaExecuteMsiMessage;
                ba.InstallProgress += Ba_InstallProgress;
                ba.ResolveSource += Ba_ResolveSource;
            }

            public event EventHandler<ExecuteCompleteEventArgs> ExecuteComplete;

            public event EventHandler<ExecuteFilesInUseEventArgs> ExecuteFilesInUse;

            public event EventHandler<ExecuteMsiMessageEventArgs> ExecuteMsiMessage;

            public event EventHandler<ExecutePackageBeginEventArgs> ExecutePackageBegin;

            public event EventHandler<InstallProgressEventArgs> InstallProgress;

            public event EventHandler<PhaseBeginEventArgs> PhaseBegin;

            /// <summary>
            /// The Detect and Plan completions carry Result.None and ApplyRestart.None. Only Apply
            /// completion forwards a real result and restart value.
            /// </summary>
            public event EventHandler<PhaseCompletedEventArgs> PhaseComplete;

            public event EventHandler<RestartRequiredEventArgs> RestartRequired;

            public event EventHandler<ResolveSourceEventArgs> ResolveSource;

            private void Ba_InstallProgress(object sender, InstallProgressEventArgs e)
            {
                Send(InstallProgress, e);
            }
            
            /// <summary>
            /// The begin-event arguments are dropped, and only the phase is passed on.
            /// </summary>
            private void BaApplyBegin(object sender, ApplyBeginEventArgs e)
            {
                Send(PhaseBegin, new PhaseBeginEventArgs(Phase.Apply));
            }

            /// <summary>
            /// Forwards the engine's status, result and restart value, so Apply completion can
            /// decide between advancing and the error flow.
            /// </summary>
            private void BaApplyComplete(object sender, ApplyCompleteEventArgs e)
            {
                Send(PhaseComplete, new PhaseCompletedEventArgs(Phase.Apply, e.Status, e.Result, e.Restart));
            }

            /// <summary>
            /// Detect start marks the outer view model busy through PhaseBegin.
            /// </summary>
            private void BaDetectBegin(object sender, DetectBeginEventArgs e)
            {
                Send(PhaseBegin, new PhaseBeginEventArgs(Phase.Detect));
            }

            /// <summary>
            /// Detect completion carries only the engine status.
            /// </summary>
            private void BaDetectComplete(object sender, DetectCompleteEventArgs e)
            {
                Send(PhaseComplete, new PhaseCompletedEventArgs(Phase.Detect, e.Status, Result.None, ApplyRestart.None));
            }

            private void BaExecuteComplete(object sender, ExecuteCompleteEventArgs e)
            {
                Send(ExecuteComplete, e);
            }

            private void BaExecuteFilesInUse(object sender, ExecuteFilesInUseEventArgs e)
            {
                Send(ExecuteFilesInUse, e);
            }

            private void BaExecuteMsiMessage(object sender, ExecuteMsiMessageEventArgs e)
            {
                Send(ExecuteMsiMessage, e);
            }

            private void BaExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
            {
                Send(ExecutePackageBegin, e);
            }

            private void BaPlanBegin(object sender, PlanBeginEventArgs e)
            {
                Send(PhaseBegin, new PhaseBeginEventArgs(Phase.Plan));
            }

            private void BaPlanComplete(object sender, PlanCompleteEventArgs e)
            {
                // Plan completion carries only the status, which the outer handler checks for 0
                // before calling Apply.
                Send(PhaseComplete, new PhaseCompletedEventArgs(Phase.Plan, e.Status, Result.None, ApplyRestart.None));
            }

            private void BaRestartRequired(object sender, RestartRequiredEventArgs e)
            {
                Send(RestartRequired, e);
            }

            private void Ba_ResolveSource(object sender, ResolveSourceEventArgs e)
            {
                Send(ResolveSource, e);
            }

            /// <summary>
            /// Does nothing when the event has no subscribers. Otherwise it invokes the handler
            /// through the captured context with this relay object as the sender.
            /// </summary>
            private void Send<TEventArgs>(EventHandler<TEventArgs> handler, TEventArgs e)
            {
                if (handler != null)
                {
                    // The delegate is read once before the call, so a subscriber removed
                    // afterwards can still receive this event.
                    SynchronizationContextExtensions.Send(_synchronizationContext, () => handler(this, e));
                }
            }
        }
    }
}
