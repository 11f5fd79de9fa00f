// Stand-in for the WiX v3 Burn engine (native, Windows only): implements BootstrapperCore's IBootstrapperEngine,
// creates the bootstrapper application through BootstrapperApplicationFactory as Burn's managed host does, and on
// the engine thread runs Detect, Plan and Apply for the bundle's packages and features, calling the application
// back as Burn does. It installs nothing: applying records the result in the machine state and the products in the
// machine's uninstall list, and the log records what the application asked (actions, variables, exit code).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;

namespace BurnEngine
{
    public class Engine : IBootstrapperEngine
    {
        private const int S_OK = 0;
        private const int E_NOTFOUND = unchecked((int)0x80070490);
        private const int E_INVALIDARG = unchecked((int)0x80070057);
        private const int ERROR_INSTALL_USEREXIT = unchecked((int)0x80070642);

        private readonly Bundle _bundle;
        private readonly MachineState _machine;
        private readonly LaunchAction _action;
        private readonly Display _display;
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private readonly Dictionary<string, object> _variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, PackageState> _packageStates = new Dictionary<string, PackageState>();
        private readonly Dictionary<string, RequestState> _requested = new Dictionary<string, RequestState>();
        private readonly Dictionary<string, Dictionary<string, FeatureState>> _features = new Dictionary<string, Dictionary<string, FeatureState>>();
        private readonly List<string> _relatedBundles = new List<string>();
        private readonly List<MachineState.InstalledProduct> _relatedProducts = new List<MachineState.InstalledProduct>();
        private LaunchAction _plannedAction;
        private IBootstrapperApplication _application;
        private int? _exitCode;

        public Engine(Bundle bundle, MachineState machine, LaunchAction action, Display display)
        {
            _bundle = bundle;
            _machine = machine;
            _action = action;
            _display = display;
            // The log goes to the machine folder's Logs folder, under a name built from the bundle
            // name and the current time, whereas Burn writes its log to the temporary folder
            // unless told otherwise.
            LogFile = Path.Combine(machine.Folder, "Logs", bundle.Name.Replace(' ', '_') + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".log");
            Directory.CreateDirectory(Path.GetDirectoryName(LogFile));

            // Both Program Files variables point into the machine folder. Burn would give the
            // system's own folders here, and on 64-bit Windows the 32-bit and 64-bit folders
            // differ.
            var programFiles = Path.Combine(machine.Folder, "Program Files") + Path.DirectorySeparatorChar;
            _variables["ProgramFilesFolder"] = programFiles;
            _variables["ProgramFiles64Folder"] = programFiles;
            _variables["CommonAppDataFolder"] = Path.Combine(machine.Folder, "ProgramData") + Path.DirectorySeparatorChar;
            _variables["TempFolder"] = Path.GetTempPath();
            _variables["WixBundleName"] = bundle.Name;
            _variables["WixBundleManufacturer"] = bundle.Manufacturer;
            _variables["WixBundleVersion"] = bundle.Version;
            _variables["WixBundleOriginalSource"] = Path.Combine(bundle.Folder, "bundle.exe");
            _variables["WixBundleLog"] = LogFile;
            _variables["WixBundleInstalled"] = machine.Bundles.Any(x => x.Id == bundle.Id) ? 1L : 0L;
            foreach (var variable in bundle.Variables)
            {
                _variables[variable.Id] = variable.Type == "numeric" ? (object)long.Parse(variable.Value, CultureInfo.InvariantCulture)
                    : variable.Type == "version" ? (object)Version.Parse(variable.Value) : variable.Value;
            }
        }

        /// <summary>The log of this run: the application's own entries and the engine's record of what it asked.</summary>
        public string LogFile { get; private set; }

        /// <summary>The value of an engine variable as the application left it.</summary>
        public object this[string variable] => _variables.TryGetValue(variable, out var value) ? value : null;

        /// <summary>
        /// Creates the bootstrapper application, starts it and runs the engine's loop on this thread until the
        /// application quits; returns its exit code.
        /// </summary>
        public int Run()
        {
            // The command is fixed here, not read from a command line, so no command line, resume
            // type, splash screen or layout directory ever reaches the application.
            var data = new CommandData
            {
                Action = (uint)_action,
                Display = (uint)_display,
                Restart = (uint)Restart.Prompt,
                ShowCommand = 1,
                Relation = (int)RelationType.None
            };
            var buffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CommandData)));
            Command command;
            try
            {
                Marshal.StructureToPtr(data, buffer, false);
                command = (Command)Marshal.PtrToStructure(buffer, typeof(Command));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }

            Record("Starting bundle {0} {1}: {2}, display {3}", _bundle.Name, _bundle.Version, _action, _display);
            _application = new BootstrapperApplicationFactory().Create(this, ref command);
            Call("OnStartup", () => _application.OnStartup());
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                action();
                if (_exitCode.HasValue && _queue.Count == 0)
                    break;
            }
            Call("OnShutdown", () => _application.OnShutdown());
            Record("Exit code {0}", _exitCode);
            return _exitCode.Value;
        }

        private void Record(string format, params object[] args)
        {
            File.AppendAllText(LogFile, string.Format(CultureInfo.InvariantCulture, "[{0:HH:mm:ss.fff}] engine: {1}{2}", DateTime.Now, string.Format(CultureInfo.InvariantCulture, format, args), Environment.NewLine));
        }

        /// <summary>
        /// Calls the application back. An exception thrown by the application comes back to Burn as a failed call
        /// (through COM); it is logged and the engine goes on.
        /// </summary>
        private Result Call(string name, Func<Result> callback)
        {
            try
            {
                return callback();
            }
            catch (Exception exception)
            {
                Record("{0} failed in the application: {1}", name, exception.Message);
                return Result.Error;
            }
        }

        private void Call(string name, Action callback)
        {
            Call(name, () => { callback(); return Result.Ok; });
        }

        private MachineState.InstalledProduct Installed(Bundle.Package package)
        {
            return _machine.Products.FirstOrDefault(x => x.ProductCode == package.ProductCode);
        }

        private void RunDetect()
        {
            // Detection reads only the simulated machine state, so a package is only ever Present
            // or Absent, never Cached, Obsolete or Superseded as Burn can report it.
            Record("Detect");
            _relatedBundles.Clear();
            _relatedProducts.Clear();
            var installed = _machine.Bundles.Any(x => x.Id == _bundle.Id);
            Call("OnDetectBegin", () => _application.OnDetectBegin(installed, _bundle.Packages.Count));
            foreach (var related in _machine.Bundles.Where(x => x.Id != _bundle.Id && x.UpgradeCode == _bundle.UpgradeCode))
            {
                _relatedBundles.Add(related.Id);
                var operation = related.Version < _bundle.Version ? RelatedOperation.MajorUpgrade : RelatedOperation.Downgrade;
                // Each related bundle is reported as an upgrade relation, per-machine and with an
                // empty tag, so addons, patches and other relation types are never found.
                Call("OnDetectRelatedBundle", () => _application.OnDetectRelatedBundle(related.Id, RelationType.Upgrade, "", true, Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Engine.VersionToLong(related.Version), operation));
            }
            foreach (var package in _bundle.Packages)
            {
                Call("OnDetectPackageBegin", () => _application.OnDetectPackageBegin(package.Id));
                foreach (var related in _machine.Products.Where(x => x.UpgradeCode == package.UpgradeCode && x.ProductCode != package.ProductCode).ToList())
                {
                    _relatedProducts.Add(related);
                    var operation = related.Version < package.Version ? RelatedOperation.MajorUpgrade : RelatedOperation.Downgrade;
                    Call("OnDetectRelatedMsiPackage", () => _application.OnDetectRelatedMsiPackage(package.Id, related.ProductCode, true, Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Engine.VersionToLong(related.Version), operation));
                }
                var product = Installed(package);
                var features = new Dictionary<string, FeatureState>();
                foreach (var feature in package.Features)
                {
                    string state = null;
                    features[feature.Id] = product != null && product.Features.TryGetValue(feature.Id, out state) ? (FeatureState)Enum.Parse(typeof(FeatureState), state) : FeatureState.Absent;
                    Call("OnDetectMsiFeature", () => _application.OnDetectMsiFeature(package.Id, feature.Id, features[feature.Id]));
                }
                _features[package.Id] = features;
                _packageStates[package.Id] = product != null ? PackageState.Present : PackageState.Absent;
                Call("OnDetectPackageComplete", () => _application.OnDetectPackageComplete(package.Id, S_OK, _packageStates[package.Id]));
            }
            Call("OnDetectComplete", () => _application.OnDetectComplete(S_OK));
        }

        private void RunPlan(LaunchAction action)
        {
            Record("Plan({0})", action);
            _plannedAction = action;
            var remove = action == LaunchAction.Uninstall;
            Call("OnPlanBegin", () => _application.OnPlanBegin(_bundle.Packages.Count));
            foreach (var related in _relatedBundles)
            {
                var state = RequestState.Absent;
                Call("OnPlanRelatedBundle", () => _application.OnPlanRelatedBundle(related, ref state));
            }
            foreach (var package in _bundle.Packages)
            {
                var request = remove ? RequestState.Absent : action == LaunchAction.Repair ? RequestState.Repair : RequestState.Present;
                Call("OnPlanPackageBegin", () => _application.OnPlanPackageBegin(package.Id, ref request));
                _requested[package.Id] = request;
                foreach (var feature in package.Features)
                {
                    var state = remove ? FeatureState.Absent
                        : _packageStates[package.Id] == PackageState.Present ? _features[package.Id][feature.Id]
                        : feature.Level == 1 ? FeatureState.Local : FeatureState.Absent;
                    Call("OnPlanMsiFeature", () => _application.OnPlanMsiFeature(package.Id, feature.Id, ref state));
                    _features[package.Id][feature.Id] = state;
                }
                var present = _packageStates[package.Id] == PackageState.Present;
                var execute = request == RequestState.Absent ? (present ? ActionState.Uninstall : ActionState.None)
                    : present ? ActionState.Modify : ActionState.Install;
                // The rollback action is always None, whereas Burn plans rollback actions too.
                Call("OnPlanPackageComplete", () => _application.OnPlanPackageComplete(package.Id, S_OK, _packageStates[package.Id], request, execute, ActionState.None));
            }
            Call("OnPlanComplete", () => _application.OnPlanComplete(S_OK));
        }

        private bool Canceled(Result result)
        {
            return result == Result.Cancel || result == Result.Abort;
        }

        private void RunApply()
        {
            Record("Apply({0})", _plannedAction);
            var status = S_OK;
            var packages = _bundle.Packages.Where(x => _requested.ContainsKey(x.Id)).ToList();
            Call("OnApplyPhaseCount", () => _application.OnApplyPhaseCount(2));
            // Nothing is downloaded, copied, verified or installed: caching and execution only
            // report fixed progress steps, pausing StepDelay milliseconds after each, and a
            // failure just leaves the machine state untouched.
            if (Canceled(Call("OnApplyBegin", () => _application.OnApplyBegin())))
                status = ERROR_INSTALL_USEREXIT;
            if (status == S_OK && Canceled(Call("OnRegisterBegin", () => _application.OnRegisterBegin())))
                status = ERROR_INSTALL_USEREXIT;
            Call("OnRegisterComplete", () => _application.OnRegisterComplete(status));

            if (status == S_OK && _plannedAction != LaunchAction.Uninstall)
            {
                Call("OnCacheBegin", () => _application.OnCacheBegin());
                for (var i = 0; i < packages.Count && status == S_OK; i++)
                {
                    var package = packages[i];
                    Call("OnCachePackageBegin", () => _application.OnCachePackageBegin(package.Id, 1, 0));
                    if (Canceled(Call("OnCacheAcquireBegin", () => _application.OnCacheAcquireBegin(package.Id, package.Id, CacheOperation.Copy, Path.Combine(_bundle.Folder, package.Id + ".msi")))))
                        status = ERROR_INSTALL_USEREXIT;
                    for (var step = 1; step <= 4 && status == S_OK; step++)
                    {
                        var overall = (i * 100 + step * 25) / packages.Count;
                        if (Canceled(Call("OnCacheAcquireProgress", () => _application.OnCacheAcquireProgress(package.Id, package.Id, step, 4, overall))))
                            status = ERROR_INSTALL_USEREXIT;
                        Thread.Sleep(StepDelay);
                    }
                    Call("OnCacheAcquireComplete", () => _application.OnCacheAcquireComplete(package.Id, package.Id, status, 0));
                    Call("OnCacheVerifyBegin", () => _application.OnCacheVerifyBegin(package.Id, package.Id));
                    Call("OnCacheVerifyComplete", () => _application.OnCacheVerifyComplete(package.Id, package.Id, status, 0));
                    Call("OnCachePackageComplete", () => _application.OnCachePackageComplete(package.Id, status, 0));
                }
                Call("OnCacheComplete", () => _application.OnCacheComplete(status));
            }

            if (status == S_OK && Canceled(Call("OnExecuteBegin", () => _application.OnExecuteBegin(packages.Count))))
                status = ERROR_INSTALL_USEREXIT;
            for (var i = 0; i < packages.Count && status == S_OK; i++)
            {
                var package = packages[i];
                if (Canceled(Call("OnExecutePackageBegin", () => _application.OnExecutePackageBegin(package.Id, true))))
                    status = ERROR_INSTALL_USEREXIT;
                for (var step = 1; step <= 5 && status == S_OK; step++)
                {
                    var overall = (i * 100 + step * 20) / packages.Count;
                    if (Canceled(Call("OnExecuteProgress", () => _application.OnExecuteProgress(package.Id, step * 20, overall))))
                        status = ERROR_INSTALL_USEREXIT;
                    Thread.Sleep(StepDelay);
                }
                // Applying never asks for a restart, either here or in OnApplyComplete.
                Call("OnExecutePackageComplete", () => _application.OnExecutePackageComplete(package.Id, status, ApplyRestart.None, 0));
            }
            Call("OnExecuteComplete", () => _application.OnExecuteComplete(status));

            if (status == S_OK)
                Record(_plannedAction == LaunchAction.Uninstall ? "Unregistering bundle" : "Registering bundle");
            Call("OnUnregisterBegin", () => _application.OnUnregisterBegin());
            Call("OnUnregisterComplete", () => _application.OnUnregisterComplete(status));
            if (status == S_OK)
                Commit(packages);
            else
                Record("Rolled back: 0x{0:X8}", status);
            Call("OnApplyComplete", () => _application.OnApplyComplete(status, ApplyRestart.None));
        }

        /// <summary>The pause between two progress reports, so that progress can be seen.</summary>
        public static int StepDelay = 100;

        /// <summary>
        /// Records in the machine state what applying the plan would have installed or removed, and in the machine's
        /// uninstall list (in the registry view of the bundle's platform) each product's name and version, as Windows
        /// Installer does.
        /// </summary>
        private void Commit(IList<Bundle.Package> packages)
        {
            _machine.Bundles.RemoveAll(x => x.Id == _bundle.Id || _relatedBundles.Contains(x.Id));
            var view = Equals(this["PLATFORM"], "x86") ? RegistryView.Registry32 : RegistryView.Registry64;
            using (var root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
            using (var uninstall = root.CreateSubKey(MachineState.UninstallKey))
            foreach (var package in packages)
            {
                foreach (var removed in _machine.Products.Where(x => x.ProductCode == package.ProductCode || _relatedProducts.Any(r => r.ProductCode == x.ProductCode && r.UpgradeCode == package.UpgradeCode && r.Version < package.Version)).ToList())
                {
                    _machine.Products.Remove(removed);
                    uninstall.DeleteSubKeyTree(removed.ProductCode, false);
                }
                var local = _features[package.Id].Where(x => x.Value != FeatureState.Absent && x.Value != FeatureState.Unknown).ToDictionary(x => x.Key, x => x.Value.ToString());
                if (_requested[package.Id] != RequestState.Absent && local.Count > 0)
                {
                    _machine.Products.Add(new MachineState.InstalledProduct { Package = package.Id, ProductCode = package.ProductCode, UpgradeCode = package.UpgradeCode, Version = package.Version, Features = local });
                    using (var product = uninstall.CreateSubKey(package.ProductCode))
                    {
                        // Only DisplayName and DisplayVersion are written, whereas Windows
                        // Installer's entry for a product also carries values such as its
                        // publisher and uninstall command.
                        product.SetValue("DisplayName", package.DisplayName ?? package.Id);
                        product.SetValue("DisplayVersion", package.Version.ToString());
                    }
                    Record("Package {0} {1} present with features {2}", package.Id, package.Version, string.Join(", ", local.Keys));
                }
                else
                {
                    Record("Package {0} absent", package.Id);
                }
            }
            // The bundle is registered only in the machine state, whereas Burn also writes an
            // uninstall entry for the bundle itself and keeps a copy of the bundle in its package
            // cache.
            if (_plannedAction != LaunchAction.Uninstall && _machine.Products.Any(x => packages.Any(p => p.ProductCode == x.ProductCode)))
                _machine.Bundles.Add(new MachineState.InstalledBundle { Id = _bundle.Id, UpgradeCode = _bundle.UpgradeCode, Version = _bundle.Version });
            _machine.Save();
        }

        private string Format(string text)
        {
            return Regex.Replace(text ?? "", @"\[(\\\[|\\\]|[^\[\]]+)\]", match =>
            {
                var name = match.Groups[1].Value;
                if (name.StartsWith("\\"))
                    return name.Substring(1);
                return _variables.TryGetValue(name, out var value) ? Format(Convert.ToString(value, CultureInfo.InvariantCulture)) : "";
            });
        }

        // IBootstrapperEngine: called by the application through BootstrapperCore's Engine.

        public void GetPackageCount(out int pcPackages)
        {
            pcPackages = _bundle.Packages.Count;
        }

        public int GetVariableNumeric(string wzVariable, out long pllValue)
        {
            pllValue = 0;
            if (!_variables.TryGetValue(wzVariable, out var value))
                return E_NOTFOUND;
            if (value is long number)
            {
                pllValue = number;
                return S_OK;
            }
            return long.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), out pllValue) ? S_OK : E_INVALIDARG;
        }

        public int GetVariableString(string wzVariable, IntPtr wzValue, ref int pcchValue)
        {
            if (!_variables.TryGetValue(wzVariable, out var value))
                return E_NOTFOUND;
            var text = Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
            if (wzValue == IntPtr.Zero || pcchValue <= text.Length)
            {
                pcchValue = text.Length;
                return unchecked((int)0x800700EA);
            }
            var chars = (text + "\0").ToCharArray();
            Marshal.Copy(chars, 0, wzValue, chars.Length);
            pcchValue = text.Length;
            return S_OK;
        }

        public int GetVariableVersion(string wzVariable, out long pqwValue)
        {
            pqwValue = 0;
            if (!_variables.TryGetValue(wzVariable, out var value))
                return E_NOTFOUND;
            var version = value as Version;
            if (version == null && !Version.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), out version))
                return E_INVALIDARG;
            pqwValue = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Engine.VersionToLong(version);
            return S_OK;
        }

        public int FormatString(string wzIn, StringBuilder wzOut, ref int pcchOut)
        {
            var text = Format(wzIn);
            // The whole result goes into wzOut whatever size pcchOut gave, so this call never
            // fails for a short buffer as Burn's does.
            wzOut.Clear().Append(text);
            pcchOut = text.Length;
            return S_OK;
        }

        public int EscapeString(string wzIn, StringBuilder wzOut, ref int pcchOut)
        {
            var text = (wzIn ?? "").Replace("[", "[\\[]").Replace("]", "[\\]]");
            wzOut.Clear().Append(text);
            pcchOut = text.Length;
            return S_OK;
        }

        public void EvaluateCondition(string wzCondition, out bool pf)
        {
            // The condition is taken only as one variable name, true when that variable exists and
            // is neither numeric zero nor empty. The operators, comparisons and literals that
            // Burn's condition syntax allows all give false unless the whole text names a
            // variable.
            pf = _variables.TryGetValue(wzCondition ?? "", out var value) && !(value is long number && number == 0) && !string.IsNullOrEmpty(Convert.ToString(value));
        }

        public void Log(LogLevel level, string wzMessage)
        {
            File.AppendAllText(LogFile, string.Format(CultureInfo.InvariantCulture, "[{0:HH:mm:ss.fff}] {1}: {2}{3}", DateTime.Now, level, wzMessage, Environment.NewLine));
        }

        public void SendEmbeddedError(int dwErrorCode, string wzMessage, int dwUIHint, out int pnResult)
        {
            // This always answers 0 and sends nothing, whereas in Burn these calls reach the
            // bundle that runs this one embedded.
            pnResult = 0;
        }

        public void SendEmbeddedProgress(int dwProgressPercentage, int dwOverallProgressPercentage, out int pnResult)
        {
            pnResult = 0;
        }

        public void SetUpdate(string wzLocalSource, string wzDownloadSource, long qwValue, UpdateHashType hashType, byte[] rgbHash, int cbHash)
        {
            // This is only recorded: no update, local source or download source changes what the
            // engine does, since it never fetches anything.
            Record("SetUpdate({0})", wzLocalSource);
        }

        public void SetLocalSource(string wzPackageOrContainerId, string wzPayloadId, string wzPath)
        {
            Record("SetLocalSource({0}, {1}, {2})", wzPackageOrContainerId, wzPayloadId, wzPath);
        }

        public void SetDownloadSource(string wzPackageOrContainerId, string wzPayloadId, string wzUrl, string wzUser, string wzPassword)
        {
            Record("SetDownloadSource({0}, {1})", wzPackageOrContainerId, wzUrl);
        }

        public void SetVariableNumeric(string wzVariable, long llValue)
        {
            Record("Set {0}={1}", wzVariable, llValue);
            _variables[wzVariable] = llValue;
        }

        public void SetVariableString(string wzVariable, IntPtr wzValue)
        {
            var value = wzValue == IntPtr.Zero ? null : Marshal.PtrToStringUni(wzValue);
            Record("Set {0}={1}", wzVariable, value);
            _variables[wzVariable] = value;
        }

        public void SetVariableVersion(string wzVariable, long qwValue)
        {
            var version = new Version((int)(qwValue >> 48 & 0xffff), (int)(qwValue >> 32 & 0xffff), (int)(qwValue >> 16 & 0xffff), (int)(qwValue & 0xffff));
            Record("Set {0}={1}", wzVariable, version);
            _variables[wzVariable] = version;
        }

        /// <summary>
        /// This does nothing, and there is no splash screen, since the command passes none.
        /// </summary>
        public void CloseSplashScreen()
        {
        }

        public void Detect(IntPtr hwndParent)
        {
            _queue.Add(RunDetect);
        }

        public void Plan(LaunchAction action)
        {
            _queue.Add(() => RunPlan(action));
        }

        public int Elevate(IntPtr hwndParent)
        {
            // This succeeds at once with no prompt and no elevated process, unlike Burn, which
            // starts an elevated companion process for per-machine work.
            return S_OK;
        }

        public void Apply(IntPtr hwndParent)
        {
            _queue.Add(RunApply);
        }

        public void Quit(int dwExitCode)
        {
            _queue.Add(() =>
            {
                Record("Quit({0})", dwExitCode);
                _exitCode = dwExitCode;
            });
        }

        public void LaunchApprovedExe(IntPtr hwndParent, string wzApprovedExeForElevationId, string wzArguments, int dwWaitForInputIdleTimeout)
        {
            // This is only recorded and nothing is started, unlike Burn, which runs the approved
            // executable.
            Record("LaunchApprovedExe({0})", wzApprovedExeForElevationId);
        }

        /// <summary>Burn's BOOTSTRAPPER_COMMAND, laid out as BootstrapperCore's Command reads it.</summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct CommandData
        {
            public uint Action;
            public uint Display;
            public uint Restart;
            [MarshalAs(UnmanagedType.LPWStr)] public string CommandLine;
            public int ShowCommand;
            public uint Resume;
            public IntPtr SplashScreen;
            public int Relation;
            [MarshalAs(UnmanagedType.Bool)] public bool Passthrough;
            [MarshalAs(UnmanagedType.LPWStr)] public string LayoutDirectory;
        }
    }
}
