using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BurnEngine;
using Garvanex.Infrastructure.Bindings;
using Install.Bootstrapper;
using Install.Bootstrapper.SetupWizard;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Engine = BurnEngine.Engine;
using Xunit;

namespace Tests.Net48.InstallBootstrapper
{
    /// <summary>
    /// Runs a test in an application domain of its own, as Burn gives each bootstrapper application its own: the
    /// WinForms state of one application does not reach the next.
    /// </summary>
    public static class Isolated
    {
        public static void Run(CrossAppDomainDelegate test)
        {
            var current = AppDomain.CurrentDomain.SetupInformation;
            var domain = AppDomain.CreateDomain("setup-run", null, new AppDomainSetup { ApplicationBase = current.ApplicationBase, ConfigurationFile = current.ConfigurationFile });
            try
            {
                domain.DoCallBack(test);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }

    /// <summary>
    /// Runs a bundle through the Burn engine stand-in in this process, on a simulated machine of its own, and works
    /// the setup wizard the bootstrapper application shows as a user would: through its commands, on its UI thread.
    /// </summary>
    public sealed class SetupRun : IDisposable
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);
        private readonly string _registryPath = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
        private Task<Tuple<int, Engine>> _run;
        private readonly bool _ownMachine;
        private Form _form;

        /// <summary>A run on the given machine folder, which stays; without one, on a machine of its own.</summary>
        public SetupRun(string machine = null)
        {
            Engine.StepDelay = 10;
            _ownMachine = machine == null;
            Machine = machine ?? Path.Combine(Path.GetTempPath(), "setup-run-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Machine);
        }

        public string Machine { get; private set; }

        public string ProgramData => Path.Combine(Machine, "ProgramData", "CYTETIX", "RalsaVel");

        public string InstallFolder => Path.Combine(Machine, "Program Files", "CYTETIX", "RalsaVel");

        public SetupWizardViewModel Wizard { get; private set; }

        public static string BundleFolder(string bundle)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bundles", bundle);
        }

        public void Start(LaunchAction action, Display display = Display.Full, string bundle = "Server")
        {
            _run = Task.Factory.StartNew(() => Program.Run(new Bundle(BundleFolder(bundle)), new MachineState(Machine), action, display), TaskCreationOptions.LongRunning);
            // A passive wizard goes on and closes by itself.
            if (display != Display.Full)
                return;
            WaitFor(() =>
            {
                _form = Application.OpenForms.OfType<ViewDialog>().FirstOrDefault(x => x.Control is SetupWizardDialogView);
                return _form != null && _form.IsHandleCreated;
            }, "the setup wizard");
            Wizard = (SetupWizardViewModel)((SetupWizardDialogView)((ViewDialog)_form).Control).ViewModel;
        }

        /// <summary>Runs the action on the wizard's UI thread and returns its result.</summary>
        public T OnUi<T>(Func<SetupWizardViewModel, T> action)
        {
            return (T)_form.Invoke(new Func<T>(() => action(Wizard)));
        }

        public void OnUi(Action<SetupWizardViewModel> action)
        {
            OnUi(x => { action(x); return true; });
        }

        public SetupWizardStepViewKind Page => OnUi(x => x.CurrentStep == null ? (SetupWizardStepViewKind)(-1) : (SetupWizardStepViewKind)x.CurrentStep.ViewKind);

        /// <summary>Waits until the wizard shows the page and its Next is enabled (the engine is done with its phase).</summary>
        public void WaitForPage(SetupWizardStepViewKind page, bool nextEnabled = true)
        {
            WaitFor(() => Page == page && (!nextEnabled || OnUi(x => x.NextCommand.CanExecute())), page.ToString());
        }

        public void Next(SetupWizardStepViewKind from)
        {
            WaitForPage(from);
            OnUi(x => x.NextCommand.Execute());
        }

        /// <summary>Finishes the wizard on its last page and returns the engine's exit code.</summary>
        public Tuple<int, Engine> Finish(SetupWizardStepViewKind page)
        {
            WaitForPage(page, false);
            OnUi(x => x.ExitCommand.Execute());
            return Result();
        }

        public Tuple<int, Engine> Result()
        {
            Assert.True(_run.Wait(Timeout), "The engine did not quit.");
            return _run.Result;
        }

        public MachineState State => new MachineState(Machine);

        private static void WaitFor(Func<bool> condition, string what)
        {
            var until = DateTime.UtcNow + Timeout;
            while (true)
            {
                try
                {
                    if (condition())
                        return;
                }
                catch (InvalidOperationException)
                {
                }
                if (DateTime.UtcNow > until)
                    throw new TimeoutException("Waited in vain for " + what);
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            var form = _form ?? Application.OpenForms.OfType<ViewDialog>().FirstOrDefault();
            if (_run != null && !_run.IsCompleted && form != null && !form.IsDisposed)
                form.BeginInvoke(new Action(() => form.Close()));
            _run?.Wait(Timeout);
            if (_ownMachine)
                Directory.Delete(Machine, true);
            // The simulated machine pointed the process at its registry.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", _registryPath);
        }
    }
}
