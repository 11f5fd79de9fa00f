using System;
using System.Threading;
using System.Windows.Forms;
using Avalonia;
using Avalonia.Threading;
using ControlPanelEditor;
using Garvanex.AvaloniaIntegration;
using Newtonsoft.Json;

namespace ControlPanelEditorHost
{
    /// <summary>
    /// Example host of the control panel editor: does the Garvanex client's part around 039's
    /// ControlPanelControl. It sets Avalonia up, hands the control's view model its IExternalApp
    /// and saved panel, shows the control in a form, and on close prints the validation errors and
    /// the data the control would have it apply.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // The form comes first: WinForms connects to X11 with its first control, so Avalonia's
            // X11 error handler, set up after it, stays in force (Mono's prints each error with a
            // stack trace, e.g. for the window manager's properties that Xvfb lacks).
            var form = new Form { Text = "Control panel editor host", Width = 1100, Height = 650 };
            // 039's AvaloniaHost.Initialize sets Avalonia up on Win32, which Mono here lacks: X11.
            AppBuilder.Configure<App>().UseX11().UseSkia().SetupWithoutStarting();

            var host = new ExampleExternalApp();
            var viewModel = new ControlPanelControl.ControlPanelControlViewModel(host);
            viewModel.SetData(host.LoadControlPanelData());
            viewModel.Changed += (_, _) => Console.WriteLine("Changed");

            form.Controls.Add(new ControlPanelControl { ViewModel = viewModel, Dock = DockStyle.Fill });
            var closed = new CancellationTokenSource();
            form.FormClosed += (_, _) => closed.Cancel();
            form.Show();

            // On Win32 Avalonia and WinForms share one message loop; on X11 Avalonia reads its
            // events in its own, so that loop runs here and handles the form's messages too.
            DispatcherTimer.Run(() => { System.Windows.Forms.Application.DoEvents(); return true; }, TimeSpan.FromMilliseconds(10));
            Dispatcher.UIThread.MainLoop(closed.Token);

            foreach (var error in viewModel.GetValidationErrors())
            {
                Console.WriteLine($"Validation error{(error.Critical ? " (critical)" : "")}: {error.Message}");
            }
            Console.WriteLine($"BeforeApply: {viewModel.BeforeApply()}");
            Console.WriteLine(JsonConvert.SerializeObject(viewModel.GetData(), Formatting.Indented));
            viewModel.Dispose();
        }
    }
}
