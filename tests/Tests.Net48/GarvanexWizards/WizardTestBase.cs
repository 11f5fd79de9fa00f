using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests.Net48.GarvanexWizards
{
    /// <summary>
    /// Runs the wizards with the product data folder in a temporary folder (the same one for the whole run, since
    /// the hardware wizard keeps its configuration path) and a WinForms synchronization context.
    /// </summary>
    public abstract class WizardTestBase : IDisposable
    {
        protected static readonly string DataDirectory = Path.Combine(Path.GetTempPath(), "garvanex-wizards-" + Process.GetCurrentProcess().Id);

        private readonly string _previousDirectory = Environment.GetEnvironmentVariable("RALSAVEL_PROGRAMDATA");
        private readonly SynchronizationContext _previousContext = SynchronizationContext.Current;

        protected WizardTestBase()
        {
            Environment.SetEnvironmentVariable("RALSAVEL_PROGRAMDATA", DataDirectory);
            if (Directory.Exists(DataDirectory))
                Directory.Delete(DataDirectory, true);
            Directory.CreateDirectory(DataDirectory);
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public virtual void Dispose()
        {
            SynchronizationContext.SetSynchronizationContext(_previousContext);
            Environment.SetEnvironmentVariable("RALSAVEL_PROGRAMDATA", _previousDirectory);
            try
            {
                Directory.Delete(DataDirectory, true);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        /// <summary>Runs the message loop until the condition holds, for at most 20 seconds.</summary>
        protected static void Pump(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), "timed out");
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }
    }
}
