using System.Reflection;
using System.Runtime.CompilerServices;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Headless;
using ControlPanel.Tests;
using Splat;
using Splat.ModeDetection;

[assembly: AvaloniaTestApplication(typeof(TestAppBuilder))]

namespace ControlPanel.Tests
{
    /// <summary>
    /// The Avalonia tests run headless inside the viewer as its Program configures it (its App,
    /// theme, control templates, view locator and ReactiveUI set-up), drawn with Skia.
    /// </summary>
    public class TestAppBuilder
    {
        /// <summary>
        /// ReactiveUI runs as in the program, not in its unit-test mode, which would run
        /// main-thread work on whatever thread asks for it.
        /// </summary>
        [ModuleInitializer]
        internal static void UseReactiveUIRunMode() => ModeDetector.OverrideModeDetector(Mode.Run);

        /// <summary>
        /// The App gets a desktop lifetime, as at a real start, so that it builds its sample
        /// window; the lifetime itself is never run. The headless session leaves
        /// ApplicationLifetime null and locks its setter, hence the field.
        /// </summary>
        public static AppBuilder BuildAvaloniaApp() => ControlPanelViewer.Program.BuildAvaloniaApp()
            .UseHeadless(new AvaloniaHeadlessPlatformOptions { UseHeadlessDrawing = false })
            .AfterSetup(builder => typeof(Application).GetField("_applicationLifetime", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(builder.Instance, new ClassicDesktopStyleApplicationLifetime { ShutdownMode = ShutdownMode.OnExplicitShutdown }));
    }
}
