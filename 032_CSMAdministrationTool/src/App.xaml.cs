/*
 * Starts the WPF application with the culture from CultureInfoConfiguration and, on exit, hands
 * the status recorded in FrameViewModel back as the process exit code.
 */
using CSM.Common;
using System.Windows;

namespace CSM.AdministrationTool
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            CultureInfoConfiguration.UpdateCulture();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            e.ApplicationExitCode = (int)FrameViewModel.ExitCode;
        }
    }
}
