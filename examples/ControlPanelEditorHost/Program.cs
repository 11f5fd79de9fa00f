using System;
using System.Threading;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Threading;
using ControlPanelEditor;
using ControlPanelEditor.ViewModels;
using ControlPanelEditor.Views;
using Newtonsoft.Json;

namespace ControlPanelEditorHost
{
    /// <summary>
    /// Example host of the control panel editor (027): does what the client's WinForms control
    /// (039 ControlPanelControl) does on Windows. It sets Avalonia up without a lifetime of its
    /// own, hands the editor its IExternalApp and saved panel, shows the editor's MainView, and
    /// on close prints the validation errors and the data it would apply.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            AppBuilder.Configure<App>().UsePlatformDetect().SetupWithoutStarting();

            var host = new ExampleExternalApp();
            var mainViewModel = new MainViewModel(host);
            mainViewModel.SetControlPanelData(host.LoadControlPanelData());
            mainViewModel.DataChanged += (_, _) => Console.WriteLine("DataChanged");

            var window = new Window
            {
                Title = "Control panel editor host",
                Width = 1100,
                Height = 650,
                Content = new MainView { DataContext = mainViewModel },
            };

            var closed = new CancellationTokenSource();
            window.Closed += (_, _) => closed.Cancel();
            window.Show();
            Dispatcher.UIThread.MainLoop(closed.Token);

            foreach (var error in mainViewModel.GetValidationErrors())
            {
                Console.WriteLine($"Validation error{(error.Critical ? " (critical)" : "")}: {error.Message}");
            }
            Console.WriteLine($"BeforeApply: {mainViewModel.BeforeApply()}");
            Console.WriteLine(JsonConvert.SerializeObject(mainViewModel.GetControlPanelData(), Formatting.Indented));
            mainViewModel.Dispose();
        }
    }
}
