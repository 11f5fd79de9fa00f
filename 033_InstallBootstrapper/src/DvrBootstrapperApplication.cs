/*
 * Drives a WiX Burn bundle through Detect, Plan and Apply, and builds an in-memory model of
 * packages and MSI features from the engine's callbacks. Run sets up logging, applies overridable
 * command-line variables, gathers languages and package info, and may open a WCF progress channel.
 * It then runs Work on a Windows Forms message loop and finally quits the engine with the status
 * Work produced. Work does one of three things: an uninstall on behalf of an upgrading bundle, a
 * silent Detect/Plan/Apply, or a handoff of the view model to the wizard. Detect callbacks depend
 * on their order: DetectPackageBegin creates the package that the later feature, related-package
 * and completion handlers look up by id, and PlanMsiFeature passes on the planned states those
 * handlers chose. Cache and execute percentages are merged into one progress value, and a volatile
 * flag turns a cancel request into a Cancel result in the next engine callback that checks it.
 */
using Garvanex;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Localization;
using Garvanex.Infrastructure.Logging;
using Garvanex.Infrastructure.Security;
using Garvanex.Infrastructure.Services;
using Garvanex.Infrastructure.Setup;
using Garvanex.Infrastructure.Tools;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Views;
using Install.Bootstrapper.Properties;
using Install.Bootstrapper.SetupWizard;
using Install.Bootstrapper.Wix;
using Install.Tests;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Install.Bootstrapper
{
	/// <summary>
	/// Subclasses supply the wizard view model through InitializeModel and the main MSI package id
	/// through PackageId. The package model, progress counters and phase fields are written by
	/// engine callbacks, so their values depend on which phase the engine has reached.
	/// </summary>
	public abstract class DvrBootstrapperApplication : BootstrapperApplication, IDvrBootstrapperApplication
	{
		#region Private Member Variables - Fields
		/// <summary>
		/// Maps a package or feature id to a display name. When an id is found, its ToUi() text
		/// replaces the WiX display name or title.
		/// </summary>
		public Dictionary<string, string> KnownNames;

		/// <summary>
		/// Maps a feature id to an ITestList type, which DetectMsiFeature copies onto the matching
		/// Feature.
		/// </summary>
		protected Dictionary<string, Type> KnownFeatureTests;

		/// <summary>
		/// Maps a package id to an ITestList type; DetectPackageBegin applies it only to the
		/// package whose id equals PackageId.
		/// </summary>
		protected Dictionary<string, Type> KnownPackageTests;

		/// <summary>
		/// Holds the command-line variables that ParseArgs accepted, with each value typed as long,
		/// Version, SecureString or string. Run assigns it before anything else reads it.
		/// </summary>
		public Dictionary<string, object> Variables;

		/// <summary>
		/// Gets one entry per DetectPackageBegin callback. Later handlers find entries with Single
		/// by id, so each package id must appear exactly once.
		/// </summary>
		private readonly List<Package> _packages = new List<Package>();

		/// <summary>
		/// Cache percentage taken from CacheAcquireProgress. CacheComplete forces it to 100 and
		/// ApplyBegin resets it to 0.
		/// </summary>
		private int _cacheProgress;

		/// <summary>
		/// Volatile so that a request set by RequestCancel on one thread is seen by engine
		/// callbacks on another. DetectBegin, PlanBegin and ApplyBegin clear it.
		/// </summary>
		private volatile bool _cancelRequested;

		#endregion

		#region Private Member Variables - Others

		/// <summary>
		/// Created only in GUI install mode, and only when GetChannelFactory is overridden to
		/// return one. Run closes it after the message loop ends.
		/// </summary>
		private ChannelFactory<IProgressNotificationService> _channelFactory;

		/// <summary>
		/// Written by the Complete handlers of each phase and read through CompletedPhase; volatile
		/// for the same cross-thread reads as the cancel flag.
		/// </summary>
		private volatile Phase _completedPhase;

		/// <summary>
		/// Set to the running phase by the Begin handlers and back to None by the Complete
		/// handlers.
		/// </summary>
		private volatile Phase _currentPhase;

		/// <summary>
		/// Execute percentage taken from ExecuteProgress; it is combined with the cache percentage
		/// in UpdateProgress.
		/// </summary>
		private int _executeProgress;

		/// <summary>
		/// The last percentage that was reported. ApplyBegin sets it to -1 so the first
		/// UpdateProgress of an apply always reports.
		/// </summary>
		private int _lastProgress;

		/// <summary>
		/// Starts at 1 so UpdateProgress never divides by zero before the engine sends
		/// ApplyPhaseCount.
		/// </summary>
		private int _phaseCount = 1;

		private int _progress;

		/// <summary>
		/// Stays null unless the channel was created in Run; NotifyProgress does nothing while it
		/// is null.
		/// </summary>
		private IProgressNotificationService _progressNotificationService;

		/// <summary>
		/// Assigned in Work by InitializeModel. IgnoreExistingConfiguration, UninstallForUpgrade
		/// and the finally block of Run all read it.
		/// </summary>
		private SetupWizardViewModel _viewModel;

		#endregion

		#region Public Constructors

		public DvrBootstrapperApplication()
		{
			// Loaded first because the detect handlers and GetPackageInfo query the WiX package
			// and feature tables.
			WixData = WixData.Read();

			KnownNames = new Dictionary<string, string>();

			KnownFeatureTests = new Dictionary<string, Type>();

			KnownPackageTests = new Dictionary<string, Type>();

			// Handlers are attached in the constructor so they are already in place when the
			// engine starts raising Detect callbacks.
			this.DetectBegin += Bootstrapper_DetectBegin;
			this.DetectPackageBegin += Bootstrapper_DetectPackageBegin;
			this.DetectPackageComplete += Bootstrapper_DetectPackageComplete;

			this.DetectMsiFeature += Bootstrapper_DetectMsiFeature;
			this.DetectComplete += Bootstrapper_DetectComplete;

			this.DetectForwardCompatibleBundle += Bootstrapper_DetectForwardCompatibleBundle;
			this.DetectPriorBundle += Bootstrapper_DetectPriorBundle;

			this.DetectRelatedBundle += Bootstrapper_DetectRelatedBundle;
			this.DetectRelatedMsiPackage += Bootstrapper_DetectRelatedMsiPackage;

			this.DetectUpdate += Bootstrapper_DetectUpdate;
			this.DetectUpdateBegin += Bootstrapper_DetectUpdateBegin;
			this.DetectUpdateComplete += Bootstrapper_DetectUpdateComplete;

			// The plan handlers reuse the feature states decided during Detect.
			this.PlanBegin += Bootstrapper_PlanBegin;
			this.PlanComplete += Bootstrapper_PlanComplete;
			this.PlanPackageBegin += Bootstrapper_PlanPackageBegin;
			this.PlanPackageComplete += Bootstrapper_PlanPackageComplete;
			this.PlanMsiFeature += Bootstrapper_PlanMsiFeature;
			this.PlanRelatedBundle += Bootstrapper_PlanRelatedBundle;
			this.PlanCompatiblePackage += Bootstrapper_PlanCompatiblePackage;

			// These handlers reset and feed the progress counters and check the cancel flag.
			this.ApplyPhaseCount += Bootstrapper_ApplyPhaseCount;
			this.ApplyBegin += Bootstrapper_ApplyBegin;
			this.ApplyComplete += Bootstrapper_ApplyComplete;
			this.Progress += Bootstrapper_Progress;

			this.ExecuteBegin += Bootstrapper_ExecuteBegin;
			this.ExecuteProgress += Bootstrapper_ExecuteProgress;
			this.ExecuteComplete += Bootstrapper_ExecuteComplete;
			this.ExecuteComplete += Bootstrapper_ExecuteComplete;
			this.ExecutePackageBegin += Bootstrapper_ExecutePackageBegin;
			this.ExecutePackageComplete += Bootstrapper_ExecutePackageComplete;

			// The cache handlers feed the cache half of the progress and can cancel acquisition.
			this.CacheAcquireProgress += Bootstrapper_CacheAcquireProgress;
			this.CacheAcquireBegin += Bootstrapper_CacheAcquireBegin;
			this.CacheAcquireComplete += Bootstrapper_CacheAcquireComplete;
			this.CacheVerifyBegin += Bootstrapper_CacheVerifyBegin;
			this.CacheVerifyComplete += Bootstrapper_CacheVerifyComplete;
			this.CacheComplete += Bootstrapper_CacheComplete;

			this.RegisterBegin += Bootstrapper_RegisterBegin;
			this.RegisterComplete += Bootstrapper_RegisterComplete;

			this.ResolveSource += Bootstrapper_ResolveSource;

			this.UnregisterBegin += Bootstrapper_UnregisterBegin;
			this.UnregisterComplete += Bootstrapper_UnregisterComplete;

			this.ExecuteMsiMessage += Bootstrapper_ExecuteMsiMessage;
			this.ExecuteFilesInUse += Bootstrapper_ExecuteFilesInUse;

			this.Error += Bootstrapper_Error;

			this.RestartRequired += Bootstrapper_RestartRequired;
		}

		#endregion

		/// <summary>
		/// Logs the outcome of each package's execution, including whether it asks for a restart.
		/// </summary>
		private void Bootstrapper_ExecutePackageComplete(object sender, ExecutePackageCompleteEventArgs e)
		{
			Log($"PackageId={e.PackageId} Status={e.Status} Restart={e.Restart} Result={e.Result}");
		}

		#region Public Properties

		/// <summary>
		/// Sums the sizes of all features planned Local, across every package. For example,
		/// features of 100 and 50 planned Local plus one of 30 planned Absent give 150.
		/// </summary>
		public long BytesRequired
		{
			get { return _packages.Sum(p => p.Features.Where(x => x.PlannedState == FeatureState.Local).Sum(x => x.Size)); }
		}

		public Phase CompletedPhase
		{
			get { return _completedPhase; }
			private set { _completedPhase = value; }
		}

		public bool CrossOemUpgradeAllowed { get; protected set; }

		public Phase CurrentPhase
		{
			get { return _currentPhase; }
			private set { _currentPhase = value; }
		}

		public ExistingData ExistingData { get; protected set; }

		public PackageInfo InstalledPackageInfo { get; protected set; }

		public bool IsUpgrade
		{
			// True once UpdateComponents has recorded an installed MSI version for the main
			// package.
			get { return InstalledPackageInfo != null && InstalledPackageInfo.MsiVersion != null; }
		}

		public IList<int> Lcids { get; private set; }

		/// <summary>
		/// Like BytesRequired, but counts only features that are not editable, which
		/// DetectMsiFeature marks when UiDisallowAbsent is set. The user cannot deselect these
		/// features.
		/// </summary>
		public long MinimumBytesRequired
		{
			get { return _packages.Sum(p => p.Features.Where(x => x.PlannedState == FeatureState.Local && !x.IsEditable).Sum(x => x.Size)); }
		}

		public PackageInfo PackageInfo { get; private set; }

		public string ProgramData
		{
			// Expands the stored program-data path with FormatString, so embedded bundle variables
			// resolve to a real folder.
			get { return Engine.FormatString(Engine.StringVariables[WixVariables.PROGRAMDATAFOLDER]); }
		}

		public bool IgnoreExistingConfiguration
		{
			// Valid only after Work has created the view model.
			get { return _viewModel.IgnoreExistingConfiguration; }
		}

		public IList<Package> Packages
		{
			get { return _packages; }
		}

		public WixData WixData { get; private set; }

		#endregion

		#region Protected Properties

		/// <summary>
		/// Called once in Work, right after RefreshStrings, so the model can read
		/// UiGlobals.Strings.
		/// </summary>
		protected abstract SetupWizardViewModel InitializeModel();

		/// <summary>
		/// A derived class returns the id of the main MSI package here. GetPackageInfo calls Single
		/// on this id, so it must match exactly one WiX package.
		/// </summary>
		protected virtual string PackageId
		{
			get { return ""; }
		}

		public virtual bool UninstallOptionsAvailable
		{
			get { return true; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Prefers the formatted INSTALLFOLDER variable. When that variable is missing or expands
		/// to an empty string, the result is the manufacturer name under the Program Files folder
		/// from GetTargetFolder.
		/// </summary>
		public virtual string GetInstallFolder()
		{
			string installDirectory = null;

			if (Engine.StringVariables.Contains(WixVariables.INSTALLFOLDER))
			{
				installDirectory = Engine.StringVariables[WixVariables.INSTALLFOLDER];
				// Need to do this because the registry stores %PROGRAMFILES%
				installDirectory = Engine.FormatString(installDirectory);
			}
			if (string.IsNullOrEmpty(installDirectory))
			{
				installDirectory = Path.Combine(GetTargetFolder(), GetManufacturer());
			}

			return installDirectory;
		}

		public virtual int GetInstallLocale()
		{
			// Chooses the registry view from the bundle's PLATFORM so the key is read from the
			// hive that matches the product; an unknown platform uses the default view.
			var registryView = GetPlatform() == Platform.x64
				? RegistryView.Registry64
				: GetPlatform() == Platform.x86
					? RegistryView.Registry32
					: RegistryView.Default;

			// Reads the Install value from the fixed Locale key. The default of 0 means not found.
			int installLocale = Misc.GetRegistryValue(RegistryHive.LocalMachine,
				"SOFTWARE\\A&H\\LuxRiot\\Locale", "Install", registryView, 0);
			if (installLocale == 0)
			{
				// When the registry has no value, the INSTALLLOCALE bundle variable is used if it
				// exists.
				installLocale = (Engine.NumericVariables.Contains(WixVariables.INSTALLLOCALE)) ? (int)Engine.NumericVariables[WixVariables.INSTALLLOCALE] : 0;
			}

			// A locale with no matching Languages folder is rejected. For example, a value of 1031
			// with no German folder falls back to neutral English.
			if (installLocale == 0 || !Lcids.Any(x => x.Equals(installLocale)))
			{
				installLocale = CultureInfo.GetCultureInfo("en").LCID;
			}

			return installLocale;
		}

		public virtual string GetManufacturer()
		{
			// Returns the bundle's built-in WixBundleManufacturer value.
			return Engine.StringVariables[WixVariables.WixBundleManufacturer];
		}

		public Platform GetPlatform()
		{
			Platform platform;
			// Returns default(Platform) when PLATFORM is missing or Enum.TryParse rejects it.
			// Enum.TryParse is case-sensitive here and also accepts numeric strings.
			if (!Engine.StringVariables.Contains(WixVariables.PLATFORM) || !Enum.TryParse(Engine.StringVariables[WixVariables.PLATFORM], out platform))
			{
				platform = default(Platform);
			}
			return platform;
		}

		public int GetProductLocale()
		{
			var registryView = GetPlatform() == Platform.x64
				? RegistryView.Registry64
				: GetPlatform() == Platform.x86
					? RegistryView.Registry32
					: RegistryView.Default;

			// Reads the Default value from the same Locale key, then tries the LOCALE variable. If
			// neither gives a shipped language, it falls back to GetInstallLocale, so the chain
			// always ends at a language listed in Lcids.
			int productLocale = Misc.GetRegistryValue(RegistryHive.LocalMachine, "SOFTWARE\\A&H\\LuxRiot\\Locale",
				"Default", registryView, 0);
			if (productLocale == 0)
			{
				productLocale = (Engine.NumericVariables.Contains(WixVariables.LOCALE))
					? (int)Engine.NumericVariables[WixVariables.LOCALE]
					: 0;
			}

			if (productLocale == 0 || !Lcids.Any(x => x.Equals(productLocale)))
			{
				productLocale = GetInstallLocale();
			}

			return productLocale;
		}

		public virtual string GetTargetFolder()
		{
			// Environment.GetFolderPath returns the Program Files folder that matches the process
			// bitness, so a 32-bit process gets the x86 folder.
			return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
		}

		/// <summary>
		/// Raised by UpdateProgress only when the combined percentage changes.
		/// </summary>
		public event EventHandler<InstallProgressEventArgs> InstallProgress;

		public void Log(string text, LogLevel logLevel = LogLevel.Standard, [CallerMemberName] string callerMermberName = null)
		{
			// CallerMemberName fills in the calling method's name, so each handler's log line
			// starts with its own name, for example "Bootstrapper_PlanBegin: ".
			var textToLog = callerMermberName == null ? text : callerMermberName + ": " + text;
			Engine.Log(logLevel, textToLog);
		}

		public void RefreshStrings()
		{
			var strings = new Dictionary<string, string>
						  {
							  {UiGlobals.Tag(WixVariables.ProductVersion), Engine.VersionVariables[WixVariables.WixBundleVersion].ToString()},
							  {UiGlobals.Tag(WixVariables.ProductShortVersion), Engine.VersionVariables[WixVariables.WixBundleVersion].ToString(3)},
							  {UiGlobals.Tag(WixVariables.FullProductName), Engine.StringVariables[WixVariables.FULLPRODUCTNAME]}
						  };

			// The invariant resource set only provides the list of keys.
			// ResourceManager.GetString(key) then returns the text for the current UI culture.
			var resources = (Dictionary<string, object>)Oem.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true).ToDictionary();
			// Only string resources are kept, and they are keyed case-insensitively by their
			// tagged names.
			var wixResources = resources.Where(x => x.Value is string).ToDictionary(x => UiGlobals.Tag(x.Key), x => Oem.ResourceManager.GetString(x.Key), StringComparer.OrdinalIgnoreCase);

			strings.AddFrom(wixResources);

			UiGlobals.ExpandStrings(strings);

			UiGlobals.Strings = strings;

		}

		/// <summary>
		/// Only sets the flag. The cancel takes effect at the next cache, execute, register or
		/// progress callback that checks it.
		/// </summary>
		public void RequestCancel()
		{
			_cancelRequested = true;
		}

		/// <summary>
		/// Creates the ITestList type and runs each generated test. It returns only the tests whose
		/// Run did not throw and logs the rest. The result is empty when SKIPTESTS is 1, when the
		/// type is null, or when the type does not implement ITestList.
		/// </summary>
		public IList<ITest> RunTests(Type testLisType)
		{
			var result = new List<ITest>();

			// if we are told to skip tests - skip it
			if (Engine.NumericVariables.Contains(WixVariables.SKIPTESTS) && Engine.NumericVariables[WixVariables.SKIPTESTS] == 1L)
			{
				return result;
			}

			try
			{
				IList<ITest> items = null;
				if (testLisType != null)
				{
					// A type that does not implement ITestList yields null and no tests. A
					// constructor that throws is caught by the outer handler.
					var testList = Activator.CreateInstance(testLisType) as ITestList;
					if (testList != null)
					{
						testList.Application = this;
						items = testList.GenerateTests();
					}
				}

				if (items != null)
				{
					foreach (ITest test in items)
					{
						try
						{
							test.Run();
							result.Add(test);
						}
						catch (Exception e)
						{
							Log(string.Format("Error running test {0}:  {1} {2} {3}",test.Title, e.HResult, e.Message, e.StackTrace), LogLevel.Error);
						}
					}
				}
			}
			catch (Exception e)
			{
				Log(string.Format("Error loading tests {0}:  {1} {2} {3}", testLisType, e.HResult, e.Message, e.StackTrace), LogLevel.Error);
			}

			return result;
		}

		/// <summary>
		/// By default there is no progress channel; overriding this method in GUI mode enables
		/// NotifyProgress.
		/// </summary>
		protected virtual ChannelFactory<IProgressNotificationService> GetChannelFactory()
		{
			return null;
		}

		/// <summary>
		/// Starts the formatted LaunchTarget, with the formatted INSTALLFOLDER as its working
		/// directory, and passes /quiet when there is no UI. Any failure, including a missing
		/// INSTALLFOLDER variable, is logged rather than thrown.
		/// </summary>
		protected void LaunchTargetApplication()
		{
			try
			{
				string workingDirectory = Engine.FormatString(Engine.StringVariables[WixVariables.INSTALLFOLDER]);
				string launchTarget;

				if (!Helpers.TryGetValue(Engine.StringVariables, WixVariables.LaunchTarget, out launchTarget)) return;
				if (string.IsNullOrWhiteSpace(launchTarget)) return;

				// Expand wix variables
				launchTarget = Engine.FormatString(launchTarget);
				// Checked again because FormatString can expand a non-empty value to an empty
				// string.
				if (string.IsNullOrWhiteSpace(launchTarget)) return;

				Log("LaunchTarget = " + launchTarget);

				// Quiet
				string arguments = "";
				if (Command.Display == Display.None)
				{
					arguments = "/quiet";
				}

				Process.Start(new ProcessStartInfo(launchTarget, arguments) { WorkingDirectory = workingDirectory });
			}
			catch (Exception exception)
			{
				Log(exception.ToString(), LogLevel.Error);
			}
		}

		protected virtual void OnCompleted(int status)
		{ }

		protected virtual void OnInitialize()
		{ }

		protected virtual void OnInstallProgress(InstallProgressEventArgs e)
		{
			// The handler is copied to a local first, so a subscriber removed between the null
			// check and the call cannot cause a null invocation.
			var handler = InstallProgress;
			if (handler !=null)
				handler(this, e);
		}

		/// <summary>
		/// This is the engine's entry point. Setup runs in order (variables, languages, package
		/// info, the hook, the channel), then Work runs on a message loop, then cleanup runs.
		/// Engine.Quit is always reached through the finally block.
		/// </summary>
		protected override void Run()
		{
			// Logs every exception when it is first thrown, including ones that are caught and
			// ignored later.
			AppDomain.CurrentDomain.FirstChanceException += CurrentDomain_FirstChanceException;

			// 1627 is the failure status used throughout. Any path that never gets a status from
			// Work reports it.
			int status = 1627;
			try
			{
				// Sends all Trace output to the engine log at Standard level.
				Trace.Listeners.Add(new DelegateTraceListener(LogStandart)
				{

					Filter = new EventTypeFilter(SourceLevels.All)
				});

				Log("Running DvrBootstrapperApplication", LogLevel.Verbose);
				Log(string.Format("Bootstrapper type: {0}", GetType()), LogLevel.Verbose);
				Log(string.Format("PrivateBinPathProbe={0}", AppDomain.CurrentDomain.SetupInformation.PrivateBinPathProbe), LogLevel.Verbose);

				UiGlobals.DefaultDialogIcon = Resources.install_256x256;

				//Parse command line arguments
				Variables = ParseArgs();

				// Get supported languages LCIDs
				Lcids = GetLcids();

				// Get package information
				PackageInfo = GetPackageInfo();

				// OnInitialize runs after Variables, Lcids and PackageInfo are set and before the
				// channel is opened.
				OnInitialize();

				// Get the notification service channel
				if (PackageInfo.InstallMode == InstallMode.GUI)
				{
					Log("Setting up notification service");
					try
					{
						_channelFactory = GetChannelFactory();
						if (_channelFactory != null)
						{
							_progressNotificationService = _channelFactory.CreateChannel();
							Log("Initialized ProgressNotificationService");
						}
						else
						{
							Log("Failed to get channel factory");
						}
					}
					catch
					{
						// This is fairly innocuous - just means that it wasn't installed
						Log("Failed to initialize ProgressNotificationService");
					}
				}

				// When an upgrading bundle removes this one, the license and configuration are
				// kept for the new version.
				if (IsUpgradeUninstall)
				{
					Helpers.TrySetValue(Engine.NumericVariables, WixVariables.KEEPLICENSE, 1L);
					Helpers.TrySetValue(Engine.NumericVariables, WixVariables.KEEPCONFIGURATION, 1L);
				}

				// A Windows Forms synchronization context makes Post queue work to this thread's
				// message loop, and the awaits inside Work resume on this same thread.
				SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());

				// The callback runs once Application.Run starts pumping messages. ExitThread in
				// the finally block ends the loop even if Work throws, and the closure stores
				// Work's result in status.
				SynchronizationContext.Current.Post(
					async x =>
					{
						try
						{
							status = await Work();
						}
						finally
						{
							Application.ExitThread();
						}
					}, null);

				// Blocks until ExitThread is called.
				Application.Run();

				// Close the notification channel factory
				try
				{
					if (_channelFactory != null)
					{
						// Closes the factory only while it is open or opening. A close that times
						// out is aborted, and any other error is ignored.
						if (_channelFactory.State == CommunicationState.Opened || _channelFactory.State == CommunicationState.Opening)
						{
							try
							{
								_channelFactory.Close();
							}
							catch (TimeoutException)
							{
								_channelFactory.Abort();
							}
						}
					}
				}
				catch
				{ }

				try
				{
					// Exceptions from the completion hook are ignored so they cannot change the
					// status.
					OnCompleted(status);
				}
				catch
				{ }
			}
			catch
			{
				// Any setup or loop failure reports the failure status.
				status = 1627;
			}
			finally
			{
				try
				{
					// Logs are copied in GUI mode, or after a non-uninstall run that reached
					// Apply. If setup failed before PackageInfo existed, the exception from this
					// check is swallowed.
					if (PackageInfo.InstallMode == InstallMode.GUI || (Command.Action != LaunchAction.Uninstall && _viewModel.Phase == Phase.Apply))
					{
						CopyLogFiles();
					}
				}
				catch
				{ }

				// The first-chance logger is removed before the engine is told to quit.
				AppDomain.CurrentDomain.FirstChanceException -= CurrentDomain_FirstChanceException;

				Engine.Quit(status);
			}
		}
		#endregion

		/// <summary>
		/// The trace event type is ignored; everything is logged at Standard level.
		/// </summary>
		private void LogStandart(TraceEventType eventType, string text)
		{
			Engine.Log(LogLevel.Standard, text);
		}

		#region Event Handling

		private void CurrentDomain_FirstChanceException(object sender, FirstChanceExceptionEventArgs e)
		{
			// The try block matters because an exception thrown while logging would itself raise
			// FirstChanceException again.
			try
			{
				Log(e.Exception.ToString(), LogLevel.Error);
			}
			catch
			{ }
		}

		/// <summary>
		/// True when another bundle runs this one embedded to uninstall it as part of an upgrade.
		/// </summary>
		public bool IsUpgradeUninstall { get { return Command.Action == LaunchAction.Uninstall && Command.Display == Display.Embedded && Command.Relation == RelationType.Upgrade; } }

		private void Bootstrapper_ApplyPhaseCount(object sender, ApplyPhaseCountArgs e)
		{
			// A phase count of zero is stored as 1 to keep the division in UpdateProgress valid.
			_phaseCount = e.PhaseCount == 0 ? 1 : e.PhaseCount;
		}

		private void Bootstrapper_CacheComplete(object sender, CacheCompleteEventArgs e)
		{
			// Cache = 30 - 35
			Log("Status=" + e.Status, LogLevel.Debug);
			// Marks caching as finished, so later progress reflects only how far execution has
			// gone.
			_cacheProgress = 100;
			UpdateProgress();
		}

		/// <summary>
		/// Fallback removal of the product. Without running Detect, it plans an uninstall, applies
		/// it only if planning succeeded, and keeps the license and configuration. Any exception
		/// returns 1627.
		/// </summary>
		private int EmergencyUninstall()
		{
			try
			{
				var synchronousManager = new BootstrapperSynchronousManager(this);

				// Don't remove license or settings
				Engine.NumericVariables[WixVariables.KEEPLICENSE] = 1;
				Engine.NumericVariables[WixVariables.KEEPCONFIGURATION] = 1;

				synchronousManager.Plan(LaunchAction.Uninstall);
				if (synchronousManager.Status == 0)
				{
					synchronousManager.Apply();
				}
				return synchronousManager.Status;
			}
			catch
			{ }

			return 1627;
		}

		private IList<int> GetLcids()
		{
			// English is always present and always first. Each folder under Languages next to the
			// assembly that names a culture is then added once. For example, folders de, fr and
			// misc give en, de and fr, and misc is logged as unknown.
			var lcids = new List<int> { CultureInfo.GetCultureInfo("en").LCID };

			try
			{
				foreach (string s in
					Directory.EnumerateDirectories(
						Path.Combine(ReflectionHelpers.GetDirectoryName(Assembly.GetExecutingAssembly()), "Languages"))
						.Select(Path.GetFileName))
				{
					try
					{
						// Not all directories roll-up to locales.
						var locale = CultureInfo.GetCultureInfo(s).LCID;
						if (!lcids.Contains(locale))
						{
							lcids.Add(locale); 
						}
					}
					catch
					{
						Log(string.Format("Unknown locale {0}", s), LogLevel.Error);
					}
				}
			}
			catch (Exception exception)
			{
				// A missing Languages folder leaves only English.
				Log(exception.Message, LogLevel.Error);
			}

			return lcids;
		}

		/// <summary>
		/// Reads edition, package type, bundle version, platform, license flag and install mode
		/// from engine variables. The MSI version comes from the WiX package whose id equals
		/// PackageId. OLDPRODUCTNAME is optional and defaults to an empty string.
		/// </summary>
		private PackageInfo GetPackageInfo()
		{
			string oldProductCode = (Engine.StringVariables.Contains(WixVariables.OLDPRODUCTNAME)) ? Engine.StringVariables[WixVariables.OLDPRODUCTNAME] : "";

			// Populate the install package information
			return new PackageInfo
				   {
					   Edition = Engine.StringVariables[WixVariables.PRODUCTNAME],
					   OldEdition = oldProductCode,
					   PackageType = Engine.StringVariables[WixVariables.PACKAGETYPE],
					   MsiVersion = Version.Parse(WixData.WixPackages.Single(x => x.Package == PackageId).Version),
					   BundleVersion = Engine.VersionVariables[WixVariables.WixBundleVersion],
					   Platform = GetPlatform(),
					   HasLicense = Engine.NumericVariables.Contains("HASLICENSE") && Engine.NumericVariables["HASLICENSE"] != 0,
					   InstallMode = (InstallMode)Engine.NumericVariables[WixVariables.INSTALLMODE],
				   };
		}

		/// <summary>
		/// Errors from the remote call are swallowed so progress reporting cannot interrupt the
		/// install.
		/// </summary>
		private void NotifyProgress(int progress)
		{
			try
			{
				if (_progressNotificationService == null)
					return;
				_progressNotificationService.NotifyProgress(progress, null);
			}
			catch
			{ }
		}

		/// <summary>
		/// Runs Detect, switches the wizard flow to Uninstall, flushes the model, then plans with
		/// Command.Action. Apply runs only if planning returned 0. Each engine call runs through
		/// Task.Run so the message loop keeps pumping, and any exception hands over to
		/// EmergencyUninstall.
		/// </summary>
		private async Task<int> UninstallForUpgrade()
		{
			try
			{
				var synchronousManager = new BootstrapperSynchronousManager(this);
				await Task.Run(() => synchronousManager.Detect());

				_viewModel.WizardFlow = WizardFlow.Uninstall;
				_viewModel.FlushValues();
				await Task.Run(() => synchronousManager.Plan(Command.Action));

				if (synchronousManager.Status == 0)
				{
					await Task.Run(() => synchronousManager.Apply());
				}

				return synchronousManager.Status;
			}
			catch
			{
				// We will clean things up with the emergency uninstall
			}

			return EmergencyUninstall();
		}

		/// <summary>
		/// Works from the one package marked installable, which is the one matching PackageId. If
		/// more than one package were marked, SingleOrDefault would throw.
		/// </summary>
		private void UpdateComponents()
		{
			var package = Packages.SingleOrDefault(x => x.IsInstallable);
			if (package == null) return;

			// Case one: a related installed product was detected and nothing has been recorded
			// yet, so a new record is made with the installed version and the current edition and
			// platform.
			if (InstalledPackageInfo == null && package.IsInstalled)
			{
				InstalledPackageInfo = new PackageInfo
									   {
										   MsiVersion = package.InstalledVersion,
										   Edition = PackageInfo.Edition,
										   Platform = PackageInfo.Platform,
									   };
			}
			else if (InstalledPackageInfo == null && package.State == PackageState.Present)
			{
				// Case two: the package itself is already present, so only its installed version
				// is recorded.
				InstalledPackageInfo = new PackageInfo
									   {
										   MsiVersion = package.InstalledVersion,
									   };
			}
			else if (InstalledPackageInfo != null && package.State == PackageState.Present)
			{
				// Case three: a record already exists, so its version is refreshed from the
				// present package.
				InstalledPackageInfo.MsiVersion = package.InstalledVersion;
			}
		}

		/// <summary>
		/// Produces the exit status. It builds the strings and the model, then either uninstalls
		/// for an upgrade, shows the unable-to-install wizard, runs Detect/Plan/Apply silently, or
		/// runs the wizard. Finally it maps the model's status and restart state to an exit code.
		/// </summary>
		private async Task<int> Work()
		{
			try
			{
				Log(string.Format("Thread.ManagedThreadId: {0}", Thread.CurrentThread.ManagedThreadId), LogLevel.Standard);

				int status = 0;
				try
				{
					// Strings must exist before InitializeModel, which reads them.
					RefreshStrings();
					_viewModel = InitializeModel();
				}
				catch
				{
					// Even if the model cannot be built, an upgrade uninstall still removes the
					// old product, through the fallback path.
					if (IsUpgradeUninstall)
					{
						status = EmergencyUninstall();
						return status;
					}

					throw;
				}

				if (IsUpgradeUninstall)
				{
					status = await UninstallForUpgrade();
					return status;
				}

				// In this flow Detect never runs. The wizard is shown only when there is a UI, and
				// the final status comes from the model.
				if (_viewModel.WizardFlow == WizardFlow.UnableToInstall)
				{
					Log("Unable to install");
					Log(string.Format("Status = {0}", status));
					if (Command.Display != Display.None)
					{
						Helpers.StartWizard(_viewModel);
					}
				}
				else
				{
					// Detect runs on a worker thread so the message loop stays responsive.
					var synchronousManager = new BootstrapperSynchronousManager(this);
					await Task.Run(() => synchronousManager.Detect());

					// In silent mode the plan is built from the model's flushed values, and Apply
					// runs only if planning returned 0.
					if (Command.Display == Display.None )
					{
						if (_viewModel.WizardFlow != WizardFlow.UnableToInstall)
						{
							_viewModel.FlushValues();
							await Task.Run(() => synchronousManager.Plan(Command.Action));
							if (synchronousManager.Status == 0)
							{
								await Task.Run(() => synchronousManager.Apply());
							}
						}
					}
					else
					{
						//this is a required workaround to have auto-renewal work correctly.
						if (Command.Display == Display.Passive)
						{
							// These settings let the wizard advance through its pages without
							// waiting for input.
							_viewModel.IsAutoForward = true;
							_viewModel.IsForwardOnly = true;
							_viewModel.AutoForward();
						}

						Log(string.Format("Thread.ManagedThreadId: {0}", Thread.CurrentThread.ManagedThreadId), LogLevel.Standard);

						#region Workaround for issue when app does not respond to such dialogs and stays in wait for shutdown mode

						// Any failure while creating the message box control is only logged, so
						// the wizard still starts.
						try
						{
							var workaroundView = new GarvanexMessageBoxView();
							((GarvanexXtraView)workaroundView).ViewModel = new GarvanexMessageBoxViewModel(null, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, null, null);
							using (var workaround = workaroundView)
							{
								workaround.CreateControl();
							}
						}
						catch (Exception ex)
						{
							Log(ex.ToString(), LogLevel.Error);
						}
						#endregion //Workaround for issue

						Helpers.StartWizard(_viewModel);
					}
				}

				// A nonzero model status is returned as it is. A status of 0 without reaching
				// Apply becomes 1627, for example when the wizard is closed before installing. A
				// status of 0 after Apply becomes 3010 for a required restart, 1641 for an
				// initiated restart, or stays 0.
				status = (int)_viewModel.Status;
				if (status == 0 && _viewModel.Phase != Phase.Apply)
				{
					status = 1627;
				}
				else if (status == 0 && _viewModel.Phase == Phase.Apply)
				{
					if (_viewModel.ApplyRestart == ApplyRestart.RestartRequired)
					{
						status = 3010;
					}
					else if (_viewModel.ApplyRestart == ApplyRestart.RestartInitiated)
					{
						status = 1641;
					}
				}
				return status;

			}
			catch (Exception)
			{
				// Any unexpected exception in Work reports the failure status.
				return 1627;
			}
		}

		private void Bootstrapper_DetectUpdateComplete(object sender, DetectUpdateCompleteEventArgs e)
		{
			Log(string.Format("UpdateLocation={0} Status={1}", e.UpdateLocation, e.Status));
		}

		private void Bootstrapper_DetectUpdateBegin(object sender, DetectUpdateBeginEventArgs e)
		{
			Log(string.Format("UpdateLocation={0}", e.UpdateLocation));
		}

		private void Bootstrapper_DetectUpdate(object sender, DetectUpdateEventArgs e)
		{
			Log(string.Format("Title={0} Version={1} ContentType={2} Size={3} Summary={4}", e.Title, e.Version, e.ContentType, e.Size, e.Summary));
		}

		private void Bootstrapper_DetectForwardCompatibleBundle(object sender, DetectForwardCompatibleBundleEventArgs e)
		{
			Log(string.Format("BundleId={0} Version={1} RelationType={2} PerMachine={3} BundleTag={4}", e.BundleId, e.Version, e.RelationType, e.PerMachine, e.BundleTag));
		}

		private void Bootstrapper_DetectPriorBundle(object sender, DetectPriorBundleEventArgs e)
		{
			Log(string.Format("BundleId={0}", e.BundleId));
		}

		private void Bootstrapper_UnregisterComplete(object sender, UnregisterCompleteEventArgs e)
		{
			// Logs only the caller-name prefix that Log adds.
			Log(string.Empty);
		}

		private void Bootstrapper_UnregisterBegin(object sender, UnregisterBeginEventArgs e)
		{
			Log(string.Empty);
		}

		private void Bootstrapper_RestartRequired(object sender, RestartRequiredEventArgs e)
		{
			Log(string.Format("Restart={0}", e.Restart));
		}

		private void Bootstrapper_PlanCompatiblePackage(object sender, PlanCompatiblePackageEventArgs e)
		{
			Log(string.Format("PackageId={0} State={1}", e.PackageId, e.State));
		}

		private void Bootstrapper_PlanRelatedBundle(object sender, PlanRelatedBundleEventArgs e)
		{
			Log(string.Format("BundleId={0} State={1}", e.BundleId, e.State));
			// Every related bundle is planned as Absent, so each one that was detected is removed.
			e.State = RequestState.Absent;
		}

		/// <summary>
		/// For a package from the model, records its installed product code, scope, operation and
		/// version. For a major upgrade, it also reads the installed MSI's feature states so the
		/// detect handlers can carry them over.
		/// </summary>
		private void Bootstrapper_DetectRelatedMsiPackage(object sender, DetectRelatedMsiPackageEventArgs e)
		{
			Log(string.Format("ProductCode={0} PackageId={1} Version={2} Operation={3} PerMachine={4}", e.ProductCode, e.PackageId, e.Version, e.Operation, e.PerMachine));

			var package = _packages.SingleOrDefault(x => x.Id == e.PackageId);
			if (package == null)
			{
				Log(string.Format("Related package {0} is not recognized - skipping it.", e.PackageId));
				return;
			}

			package.IsInstalled = true;
			package.InstalledProductCode = e.ProductCode;
			package.InstalledPerMachine = e.PerMachine;
			package.Operation = e.Operation;
			package.InstalledVersion = e.Version;

			// If this will be a major upgrade (old package will be removed), copy the installed feature states
			if (e.Operation == RelatedOperation.MajorUpgrade)
			{
				// ProductInstallation is the Windows Installer interop class from
				// Microsoft.Deployment.WindowsInstaller, queried by product code.
				var installedMsi = new Microsoft.Deployment.WindowsInstaller.ProductInstallation(e.ProductCode);
				// The first time uninstall runs it is normal to not have found this new product
				if (!installedMsi.IsInstalled)
				{
					Log(string.Format("Migrating Package {0}, which is not installed, so marking it and it's features as Absent", e.PackageId), LogLevel.Debug);
					// No features are migrated here, so InstalledFeatures stays empty and the
					// detected states are used instead.
					return;
				}

				// Copy the feature states of each feature from the installed MSI
				Log(string.Format("Migrating features for MajorUpgrade of Package {0}", e.PackageId));

				foreach (var installedFeature in installedMsi.Features)
				{
					Log(string.Format("Migrating feature {1} of Package {0} with state {2}.", e.PackageId, installedFeature.FeatureName, installedFeature.State));

					// Only the id and the converted installed state are stored. DetectMsiFeature
					// later finds this entry by feature id.
					var feature = new Feature
								  {
									  Id = installedFeature.FeatureName,
									  DetectedState = Helpers.ToFeatureState(installedFeature.State)
								  };

					package.InstalledFeatures.Add(feature);
				}
			}
		}

		private void Bootstrapper_DetectRelatedBundle(object sender, DetectRelatedBundleEventArgs e)
		{
			Log(string.Format("ProductCode={0} Version={1} RelationType={2} Operation={3} PerMachine={4} BundleTag={5}", e.ProductCode, e.Version, e.RelationType, e.Operation, e.PerMachine, e.BundleTag));
		}

		private void Bootstrapper_ExecuteFilesInUse(object sender, ExecuteFilesInUseEventArgs e)
		{
			// Files arrive in pairs: the even entry is shown as the process id and the odd entry
			// as its description. Pairs with a blank id are skipped, and the id is appended only
			// when the description does not already contain it. For example, the pair 1234 and
			// app.exe gives "app.exe (Process Id: 1234)".
			var fileDescriptions = new List<string>();
			for (int i = 0; i < e.Files.Count; i += 2)
			{
				if (string.IsNullOrWhiteSpace(e.Files[i])) continue;
				fileDescriptions.Add((!e.Files[i + 1].Contains(e.Files[i]))
					? $"{e.Files[i + 1]} (Process Id: {e.Files[i]})"
					: e.Files[i + 1]);
			}
			Log(string.Format("PackageId={0} Files={1}", e.PackageId, (e.Files != null) ? string.Join(Environment.NewLine, fileDescriptions) : string.Empty));
		}

		private void Bootstrapper_PlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
		{
			Log(string.Format("PackageId={0} State={1}", e.PackageId, e.State));
			Log(string.Format("*PackageId={0} State={1}", e.PackageId, e.State));
		}

		private void Bootstrapper_PlanPackageComplete(object sender, PlanPackageCompleteEventArgs e)
		{
			Log(string.Format("PackageId={0} Status={1} State={2} Requested={3} Execute={4} Rollback={5}", e.PackageId, e.Status, e.State, e.Requested, e.Execute, e.Rollback));
		}

		private void Bootstrapper_ExecuteMsiMessage(object sender, ExecuteMsiMessageEventArgs e)
		{
			Log(string.Format("PackageId={0} MessageType={1} DisplayParameters={2} Message={3}", e.PackageId, e.MessageType, e.DisplayParameters, e.Message));
		}

		private void Bootstrapper_CacheVerifyComplete(object sender, CacheVerifyCompleteEventArgs e)
		{
			Log(string.Format("PackageId={0} PayloadId={1} Status={2}", e.PackageId, e.PayloadId, e.Status));
		}

		private void Bootstrapper_CacheVerifyBegin(object sender, CacheVerifyBeginEventArgs e)
		{
			Log(string.Format("PackageId={0} PayloadId={1}", e.PackageId, e.PayloadId));
		}

		private void Bootstrapper_Error(object sender, Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ErrorEventArgs e)
		{
			Log(string.Format("Bootstrapper_Error PackageId={0} ErrorType={1} ErrorCode={2} ErrorMessage={3}", e.PackageId, e.ErrorType, e.ErrorCode, e.ErrorMessage), LogLevel.Error);
		}

		private void Bootstrapper_RegisterComplete(object sender, RegisterCompleteEventArgs e)
		{
			Log(string.Format("Status={0}", e.Status));
		}

		/// <summary>
		/// When the engine cannot find a payload locally, it is pointed at the bundle's original
		/// source folder and told to retry.
		/// </summary>
		private void Bootstrapper_ResolveSource(object sender, ResolveSourceEventArgs e)
		{
			Log(string.Format("PackageOrContainerId={0} PayloadId={1} LocalSource={2} DownloadSource={3}", e.PackageOrContainerId, e.PayloadId, e.LocalSource, e.DownloadSource));


			// Workaround http://wixtoolset.org/issues/605/
			string wixBundleOriginalSource = Engine.StringVariables[WixVariables.WixBundleOriginalSource];
			// If the engine already looked there, the result is left unchanged, so the retry is
			// not repeated indefinitely.
			if (string.Equals(wixBundleOriginalSource, e.LocalSource))
			{
				return;
			}

			Engine.Log(LogLevel.Verbose, "Setting local source for " + e.PackageOrContainerId + " to '" +
						   wixBundleOriginalSource + "' (" + WixVariables.WixBundleOriginalSource + ")");
			Engine.SetLocalSource(e.PackageOrContainerId, e.PayloadId, wixBundleOriginalSource);

			Engine.Log(LogLevel.Verbose, "Retry to resolve source for " + e.PackageOrContainerId);
			e.Result = Result.Retry;
		}

		private void Bootstrapper_RegisterBegin(object sender, RegisterBeginEventArgs e)
		{
			Log(string.Empty);
			// Cancelling at registration stops the apply before the bundle is registered.
			if (_cancelRequested)
			{
				e.Result = Result.Cancel;
			}
		}

		private void Bootstrapper_CacheAcquireComplete(object sender, CacheAcquireCompleteEventArgs e)
		{
			Log(string.Format("PackageOrContainerId={0} PayloadId={1}", e.PackageOrContainerId, e.PayloadId));
		}

		private void Bootstrapper_CacheAcquireBegin(object sender, CacheAcquireBeginEventArgs e)
		{
			Log(string.Format("PackageOrContainerId={0} PayloadId={1} Operation={2} Source={3}", e.PackageOrContainerId, e.PayloadId, e.Operation, e.Source));
			if (_cancelRequested)
			{
				e.Result = Result.Cancel;
			}
		}

		private void Bootstrapper_CacheAcquireProgress(object sender, CacheAcquireProgressEventArgs e)
		{
			Log(string.Format("PackageOrContainerId={0} PayloadId={1} OverallPercentage={2} Progress={3} Total={4}", e.PackageOrContainerId, e.PayloadId, e.OverallPercentage, e.Progress, e.Total), LogLevel.Debug);
			if (_cancelRequested)
			{
				e.Result = Result.Cancel;
			}
			// The cache percentage is updated even when the result is Cancel.
			_cacheProgress = e.OverallPercentage;
			UpdateProgress();
		}

		private void Bootstrapper_ExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
		{
			Log(string.Format("PackageId={0} ShouldExecute={1}", e.PackageId, e.ShouldExecute));
			if (_cancelRequested)
			{
				e.Result = Result.Cancel;
			}
		}

		private void Bootstrapper_ExecuteComplete(object sender, ExecuteCompleteEventArgs e)
		{
			Log(string.Format("Status={0}", e.Status));
		}

		private void Bootstrapper_ExecuteBegin(object sender, ExecuteBeginEventArgs e)
		{
			Log(string.Format("PackageCount={0}", e.PackageCount));
			if (_cancelRequested)
			{
				e.Result = Result.Cancel;
			}
		}

		private void Bootstrapper_ExecuteProgress(object sender, ExecuteProgressEventArgs e)
		{
			Log(string.Format("PackageId={0} ProgressPercentage={1} OverallPercentage={2}", e.PackageId, e.ProgressPercentage, e.OverallPercentage), LogLevel.Debug);
			if (_cancelRequested)
			{
				e.Result = Result.Cancel;
			}
			_executeProgress = e.OverallPercentage;
			UpdateProgress();
		}

		private void UpdateProgress()
		{
			// Merges the two percentages. For example, 2 phases with cache 100 and execute 40 give
			// (100 + 40) / 2 = 70. With one phase both halves can sum past 100; any value above
			// 100 is reported as 99, and negative values as 0.
			_progress = (_cacheProgress + _executeProgress) / _phaseCount;
			if (_progress < 0)
				_progress = 0;
			else if (_progress > 100)
				_progress = 99;
			// Unchanged values are not logged, sent over the channel or raised as events.
			if (_progress == _lastProgress)
				return;
			_lastProgress = _progress;
			Log(string.Format("Cache progress = {0}, Execute progress = {1}, Phase count ={2}", _cacheProgress, _executeProgress, _phaseCount), LogLevel.Verbose);
			NotifyProgress(_progress);
			OnInstallProgress(new InstallProgressEventArgs(_progress));
		}

		private void Bootstrapper_Progress(object sender, ProgressEventArgs e)
		{
			// This overall progress is only logged and checked for cancel; it does not feed
			// UpdateProgress.
			Log(string.Format("ProgressPercentage={0} OverallPercentage={1}", e.ProgressPercentage, e.OverallPercentage));
			if (_cancelRequested)
			{
				e.Result = Result.Cancel;
			}
		}

		private void Bootstrapper_DetectPackageBegin(object sender, DetectPackageBeginEventArgs e)
		{
			// Creates a model entry for each package the engine reports. Only the main package
			// gets a display name, the installable mark and a package test list; the other
			// packages keep just their id.
			Log(String.Format("PackageId={0}", e.PackageId));

			// Create a package element for every MSI that might be installed
			// include each of the features in the package element
			var package = new Package
						  {
							  Id = e.PackageId
						  };

			if (e.PackageId == PackageId)
			{
				var wixPackage = WixData.WixPackages.FirstOrDefault(x => x.Package == e.PackageId);
				if (wixPackage != null)
				{
					string knownName;
					package.Name = KnownNames.TryGetValue(wixPackage.Package, out knownName) ? knownName.ToUi() : wixPackage.DisplayName;
					package.IsInstallable = true;

					Type testListType;
					if (KnownPackageTests.TryGetValue(wixPackage.Package, out testListType))
					{
						package.TestListType = testListType;
					}
				}
			}
			_packages.Add(package);
		}

		/// <summary>
		/// Overrides the engine's requested state with the PlannedState chosen during Detect. The
		/// package and feature must already be in the model, or Single throws.
		/// </summary>
		private void Bootstrapper_PlanMsiFeature(object sender, PlanMsiFeatureEventArgs e)
		{
			Log(string.Format("PackageId={0} FeatureId={1} State={2}", e.PackageId, e.FeatureId, e.State));

			// We will pass exactly what we determined as the "Desired" state in the detect
			var package = _packages.Single(x => x.Id == e.PackageId);

			var feature = package.Features.Single(x => x.Id == e.FeatureId);
			e.State = feature.PlannedState;

			Log(string.Format("PackageId={0} FeatureId={1} State={2}", e.PackageId, e.FeatureId, e.State));
		}

		/// <summary>
		/// Adds one feature to its package. The initial planned state is the installed state
		/// migrated from a major upgrade when there is one, otherwise the detected state. Details
		/// from the WiX feature table are filled in when a matching row exists.
		/// </summary>
		private void Bootstrapper_DetectMsiFeature(object sender, DetectMsiFeatureEventArgs e)
		{
			Log(String.Format("PackageId={0} FeatureId={1} State={2}", e.PackageId, e.FeatureId, e.State));

			var package = _packages.Single(x => x.Id == e.PackageId);
			var installedFeature = package.InstalledFeatures.FirstOrDefault(x => x.Id == e.FeatureId);
			var plannedState = (installedFeature != null) ? installedFeature.DetectedState : e.State;
			var feature = new Feature
						  {
							  Id = e.FeatureId,
							  DetectedState = e.State,
							  PlannedState = plannedState,
						  };

			var wixFeature = WixData.WixFeatures.FirstOrDefault(x => x.Package == e.PackageId && x.Feature == e.FeatureId);
			if (wixFeature != null)
			{
				string knownName;
				feature.Name = KnownNames.TryGetValue(wixFeature.Feature, out knownName) ? knownName.ToUi() : wixFeature.Title;
				long size;
				// A size that is not numeric leaves the feature's size at its default value.
				if (long.TryParse(wixFeature.Size, out size))
				{
					feature.Size = size;
				}
				int display;
				Int32.TryParse(wixFeature.Display, out display);
				// A missing or unparsable Display value parses to 0, which hides the feature.
				feature.IsVisible = display != 0;

				int attributes;
				Int32.TryParse(wixFeature.Attributes, out attributes);
				var featureAttributes = (WixFeatureAttributes)attributes;
				// An attribute value that cannot be parsed becomes 0, which leaves the feature
				// editable.
				feature.IsEditable = !featureAttributes.HasAnyFlag(WixFeatureAttributes.UiDisallowAbsent);

				Type testListType;
				if (KnownFeatureTests.TryGetValue(wixFeature.Feature, out testListType))
				{
					feature.TestListType = testListType;
				}

				feature.ParentId = wixFeature.Parent;
				int level;
				Int32.TryParse(wixFeature.Level, out level);
				// An unparsable Level value is stored as 0.
				feature.Level = level;
			}

			package.Features.Add(feature);
			Log(string.Format("PackageId={0}: Added feature: {1}", package.Id, feature.GetString()));
		}

		/// <summary>
		/// Stores the detected package state. For a WiX package that is not already present, it
		/// then refines each feature's planned state. Features of a present package keep the states
		/// set by DetectMsiFeature.
		/// </summary>
		private void Bootstrapper_DetectPackageComplete(object sender, DetectPackageCompleteEventArgs e)
		{
			Log(string.Format("PackageId={0} State={1}", e.PackageId, e.State));

			// For the packages that we know about, copy the installed state.
			var package = _packages.Single(x => x.Id == e.PackageId);
			package.State = e.State;

			var detectedFeatures = string.Join(", ", package.Features.Select(x => x.Id));
			var installedFeatures = string.Join(", ", package.InstalledFeatures.Select(x => x.Id));

			Log(string.Format("PackageId={0} State={1} Features={2}", e.PackageId, e.State, detectedFeatures));
			Log(string.Format("PackageId={0} State={1} InstalledFeatures={2}", e.PackageId, e.State, installedFeatures));

			// Worked case: on a fresh install, a feature that is absent and has no Favor flags
			// ends up planned Local.
			if (WixData.WixPackages.Any(x => x.Package == e.PackageId) && package.State != PackageState.Present)
			{
				// Walk all the features and copy their state
				foreach (var feature in package.Features)
				{
					var wixFeature = WixData.WixFeatures.FirstOrDefault(x => x.Package == e.PackageId && x.Feature == feature.Id);
					if (wixFeature != null)
					{
						int i;
						Int32.TryParse(wixFeature.Attributes, out i);
						var attributes = (WixFeatureAttributes)i;
						// Local = 3
						if (attributes.HasFlag(WixFeatureAttributes.UiDisallowAbsent))
						{
							// A feature that cannot be deselected is always planned for local
							// install.
							feature.PlannedState = FeatureState.Local;
							Log(string.Format("Update UiDisallowAbsent: Feature{0}", feature.GetString()));

						}
						else
						{
							var installedFeature = package.InstalledFeatures.FirstOrDefault(x => x.Id == feature.Id);
							// A state migrated from the old product wins over the defaults, unless
							// that state is Unknown.
							if (installedFeature != null && installedFeature.DetectedState != FeatureState.Unknown)
							{
								feature.PlannedState = installedFeature.DetectedState;
								Log(string.Format("Update Installed Feature{0}", feature.GetString()));
							}
							else if (feature.DetectedState == FeatureState.Absent)
							{
								if (attributes.HasFlag(WixFeatureAttributes.FavorSource))
								{
									// Source = 4
									feature.PlannedState = FeatureState.Source;
									Log(string.Format("Update Absent: Feature{0}", feature.GetString()));

								}
								else if (attributes.HasFlag(WixFeatureAttributes.FavorAdvertise))
								{
									// Advertise = 2
									Log(string.Format("Update Absent: Feature{0}", feature.GetString()));
									feature.PlannedState = FeatureState.Advertised;
								}
								else
								{
									// Local = 3
									Log(string.Format("Update Absent: Feature{0}", feature.GetString()));
									feature.PlannedState = FeatureState.Local;
								}
							}
							else
							{
								// Default keep the same as installed
								Log(string.Format("Update Feature{0}", feature.GetString()));
								// Otherwise the detected state is kept, so nothing changes for
								// that feature.
								feature.PlannedState = feature.DetectedState;
							}
						}
					}
				}
			}
		}

		private void Bootstrapper_ApplyComplete(object sender, ApplyCompleteEventArgs e)
		{
			Log(string.Format("Status={0} Result={1} Restart={2}", e.Status, e.Result, e.Restart));
			// The phase fields tell readers that Apply has finished and nothing else is running.
			CurrentPhase = Phase.None;
			CompletedPhase = Phase.Apply;
		}

		private void Bootstrapper_ApplyBegin(object sender, ApplyBeginEventArgs e)
		{
			Log(string.Empty);
			// Clearing the flag means a cancel requested before Apply began does not abort this
			// apply.
			_cancelRequested = false;
			CurrentPhase = Phase.Apply;
			_lastProgress = -1;
			_cacheProgress = 0;
			_executeProgress = 0;
			_progress = 0;

			if (_phaseCount == 0)
				_phaseCount = 1;

			// Because _lastProgress is -1, this call reports 0% at the start of every apply.
			UpdateProgress();
		}

		private void Bootstrapper_DetectBegin(object sender, DetectBeginEventArgs e)
		{
			Log(string.Format("PackageCount={0} Installed={1}", e.PackageCount, e.Installed));
			_cancelRequested = false;
			CurrentPhase = Phase.Detect;
		}

		private void Bootstrapper_DetectComplete(object sender, DetectCompleteEventArgs e)
		{
			Log(string.Format("Status={0}", e.Status));
			// Runs after every package has been reported, so the installable package can be found.
			UpdateComponents();
			CurrentPhase = Phase.None;
			CompletedPhase = Phase.Detect;
		}

		private void Bootstrapper_PlanBegin(object sender, PlanBeginEventArgs e)
		{
			Log(string.Format("PackageCount={0}", e.PackageCount));
			_cancelRequested = false;
			CurrentPhase = Phase.Plan;
		}

		private void Bootstrapper_PlanComplete(object sender, PlanCompleteEventArgs e)
		{
			Log(string.Format("Status={0}", e.Status));
			CurrentPhase = Phase.None;
			CompletedPhase = Phase.Plan;
		}

		/// <summary>
		/// Copies every package log, every rollback log and the bundle log into the program-data
		/// folder. Nothing is copied when that folder is not set or does not exist.
		/// </summary>
		private void CopyLogFiles()
		{
			try
			{
				string configurationFolderPath = Engine.FormatString(Engine.StringVariables[WixVariables.PROGRAMDATAFOLDER]);
				if (string.IsNullOrWhiteSpace(configurationFolderPath)) return;
				if (!Directory.Exists(configurationFolderPath)) return;

				foreach (var wixPackage in WixData.WixPackages)
				{
					CopyLogFile(configurationFolderPath, wixPackage.LogPathVariable);
					CopyLogFile(configurationFolderPath, wixPackage.RollbackLogPathVariable);
				}
				CopyLogFile(configurationFolderPath, WixVariables.WixBundleLog);
			}
			catch
			{ }
		}


		private void CopyLogFile([Localizable(false)] string configurationDirectory, [Localizable(false)] string variableName)
		{
			try
			{
				if (!Engine.StringVariables.Contains(variableName)) return;

				string logPath = Engine.StringVariables[variableName];
				logPath = Engine.FormatString(logPath);

				if (string.IsNullOrWhiteSpace(logPath) || !File.Exists(logPath)) return;

				string outputFilePath = Path.Combine(configurationDirectory, Path.GetFileName(logPath));
				// File.Copy without overwrite throws if the target already exists. The catch below
				// logs that error and leaves the existing copy in place.
				File.Copy(logPath, outputFilePath);
			}
			catch (Exception exception)
			{
				Log(string.Format("Exception Message={0} HResult={1} Source={2}",
					exception.Message, exception.HResult, exception.Source), LogLevel.Error);
			}
		}

		/// <summary>
		/// Splits each argument at the first '=', so A=b=c gives name A and value b=c. An argument
		/// with no '=' gives a null value. A name is applied only if it is listed as overridable
		/// and the engine already holds it with the type from TypeMap, where string is the default
		/// type. Other names are skipped.
		/// </summary>
		private Dictionary<string, object> ParseArgs()
		{
			var result = new Dictionary<string, object>();

			// Parse the install arguments
			var commandLineArgs = Command.GetCommandLineArgs();
			foreach (var input in commandLineArgs)
			{
				string variable;

				var arguments = input.Split(new char[] { '=' }, 2);
				if (arguments.Length == 0) continue;

				// Get the variable name
				variable = arguments[0];

				// Make sure this isn't a variable that we shouldn't be overriding
				if (WixData.WixOverridableVariables.All(x => x.Name != variable))
				{
					Log(string.Format("Unable to set non overridable variable {0}", variable));
					continue;
				}

				// Get the value (if there is one)
				string value = arguments.Length > 1 ? arguments[1] : null;

				// Lookup type of the variable
				Type type;
				if (!WixVariables.TypeMap.TryGetValue(variable, out type))
				{
					type = typeof(string);
				}

				if (type == typeof(string) && Engine.StringVariables.Contains(variable))
				{
					// A repeated name makes Add throw; that exception ends Run with status 1627.
					result.Add(variable, value);
					TryUpdateVariable(Engine.StringVariables, variable, value);
				}
				else if (type == typeof(long) && Engine.NumericVariables.Contains(variable))
				{
					long longValue;
					if (long.TryParse(value, out longValue))
					{
						result.Add(variable, longValue);
						TryUpdateVariable(Engine.NumericVariables, variable, longValue);
					}
					else
					{
						Log(string.Format("Unable to parse overridable variable value {0}={1}", variable, value), LogLevel.Error);
					}
				}
				else if (type == typeof(Version) && Engine.VersionVariables.Contains(variable))
				{
					Version versionValue;
					if (Version.TryParse(value, out versionValue))
					{
						result.Add(variable, versionValue);
						TryUpdateVariable(Engine.VersionVariables, variable, versionValue);
					}
					else
					{
						Log(string.Format("Unable to parse overridable variable value {0}={1}", variable, value), LogLevel.Error);
					}
				}
				else if (type == typeof(SecureString) && Engine.SecureStringVariables.Contains(variable))
				{
					try
					{
						// CredUiHelper converts the text value into a SecureString; any failure is
						// logged and the variable is left unchanged.
						SecureString secureStringValue = CredUiHelper.StringToSecureString(value);
						result.Add(variable, secureStringValue);
						TryUpdateVariable(Engine.SecureStringVariables, variable, secureStringValue);
					}
					catch (Exception exception)
					{
						Log(string.Format("Unable to set overridable variable {0} {1} {2} {3}", variable, exception.Message, exception.HResult, exception.StackTrace), LogLevel.Error);
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Assigns the value through the engine's typed variable collection. It returns false and
		/// logs the error when the assignment throws.
		/// </summary>
		protected bool TryUpdateVariable<T>(Engine.Variables<T> variables, string variable, T value)
		{
			try
			{
				variables[variable] = value;
				Log(String.Format("Set overridable variable ({0}) {1}={2}", typeof(T).Name, variable, value));
				return true;
			}
			catch (Exception exception)
			{
				Log(string.Format("Unable to set overridable variable ({0}) {1}={2} {3} {4} {5}", typeof(T).Name, variable, value, exception.Message, exception.HResult, exception.StackTrace), LogLevel.Error);
			}
			return false;
		}

		/// <summary>
		/// Returns false with the type's default value when the variable is missing or reading it
		/// throws. The caller can rely on value being set either way.
		/// </summary>
		protected bool TryReadVariable<T>(Engine.Variables<T> variables, string variable, out T value)
		{
			try
			{
				if (!variables.Contains(variable))
				{
					value = default(T);
					return false;
				}

				value = variables[variable];
				return true;
			}
			catch (Exception exception)
			{
				Log(string.Format("Unable to set read variable ({0}) {1} {2} {3} {4}", typeof(T).Name, variable, exception.Message, exception.HResult, exception.StackTrace), LogLevel.Error);
			}
			value = default(T);
			return false;
		}

		#endregion

	}
}
