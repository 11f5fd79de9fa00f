using System.Reflection;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Headless;
using ControlPanel.Tests;

[assembly: AvaloniaTestApplication(typeof(TestAppBuilder))]

namespace ControlPanel.Tests
{
    /// <summary>
    /// The Avalonia tests run headless inside the viewer's own App (its theme, control templates
    /// and view locator), drawn with Skia.
    /// </summary>
    public class TestAppBuilder
    {
        public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure<ViewerTestApp>()
            .UseSkia()
            .UseHeadless(new AvaloniaHeadlessPlatformOptions { UseHeadlessDrawing = false });
    }

    /// <summary>
    /// The viewer's App with a desktop lifetime, as at a real start, so that it builds its sample
    /// window; the lifetime itself is never run. The headless session leaves ApplicationLifetime
    /// null and locks its setter, hence the field.
    /// </summary>
    public class ViewerTestApp : ControlPanelViewer.App
    {
        public override void OnFrameworkInitializationCompleted()
        {
            typeof(Application).GetField("_applicationLifetime", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(this, new ClassicDesktopStyleApplicationLifetime { ShutdownMode = ShutdownMode.OnExplicitShutdown });
            base.OnFrameworkInitializationCompleted();
        }
    }
}
