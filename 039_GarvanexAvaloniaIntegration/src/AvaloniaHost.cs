/*
 * Sets up Avalonia once inside a host process without starting its own application loop, and
 * points ReactiveUI's main-thread scheduler at the calling thread. Shutdown restores the default
 * scheduler and stops the Avalonia dispatcher.
 */
using System.Reactive.Concurrency;
using System.Threading;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Threading;
using ControlPanelEditor;
using ReactiveUI;

namespace Garvanex.AvaloniaIntegration
{
    public static class AvaloniaHost
    {
        private static bool _initialized;

        public static void Initialize()
        {
            // Later calls return here without configuring Avalonia again.
            if (_initialized)
            {
                return;
            }

            AppBuilder builder = AppBuilder.Configure<App>()
                .UseWin32()
                .UseSkia();

            builder
            .With(new Win32PlatformOptions {
                CompositionMode = new[]
                {
                    Win32CompositionMode.RedirectionSurface}
            }).SetupWithoutStarting();

            // This captures the calling thread's SynchronizationContext, so Initialize should run
            // on the thread that owns the UI.
            RxApp.MainThreadScheduler = new SynchronizationContextScheduler(SynchronizationContext.Current);
            _initialized = true;
        }

        public static void Shutdown()
        {
            RxApp.MainThreadScheduler = Scheduler.Default;
            Dispatcher.UIThread.InvokeShutdown();
        }
    }
}
