/*
 * Builds the process-wide NLog configuration with two destinations: an asynchronous rolling log
 * file and an in-memory target that keeps logs per resource. The static constructor registers the
 * custom renderer and target, then applies the defaults. LoadSettingsFromRegistry only updates
 * properties, so RefreshConfiguration must follow for new levels, sizes or paths to apply.
 * StartLog and both RemoveLog methods forward to the single in-memory target.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Managed.Common.Logging;
using Microsoft.Win32;
using NLog;
using NLog.Config;
using NLog.LayoutRenderers;
using NLog.Layouts;
using NLog.Targets;
using NLog.Targets.Wrappers;

namespace TunnelConnection
{
    public static class Logging
    {
        /// <summary>
        /// Reused by every ConfigureLogger call, so reconfiguring keeps the same instance attached
        /// instead of creating a new one.
        /// </summary>
        private static ResourceTarget _resourceTarget;
        public static string LogPath { get; set; } = Path.Combine(Ralsavel.ProgramData.GetDirectory(), "CloudConnector", "TunnelConnection.log");
        public static LogLevel LogLevel { get; set; } = LogLevel.Error;
        public static LogLevel MemoryLogLevel { get; set; } = LogLevel.Info;
        public static double MemoryLogSizeMBPerService { get; set; } = 1;

        /// <summary>
        /// Registration comes first so the ${stack} renderer and the "resource" target type exist
        /// when the configuration is built.
        /// </summary>
        static Logging()
        {
            LayoutRenderer.Register<StackLayoutRenderer>("stack");
            Target.Register<ResourceTarget>("resource");

            ConfigureLogger();
        }

        /// <summary>
        /// Each read swallows its exceptions and keeps its default, so a missing or unparsable
        /// value leaves Error, Info or 1 MB in place.
        /// </summary>
        public static void LoadSettingsFromRegistry()
        {
            var logLevel = LogLevel.Error;
            try { logLevel = LogLevel.FromString(Managed.Common.Utils.Registry.GetRegistryValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\CYTETIX\\RalsaVel\\Server\\CloudConnector\\TunnelConnection", "LogLevel", RegistryView.Default, logLevel.ToString())); } catch { }
            var memLogLevel = LogLevel.Info;
            try { memLogLevel = LogLevel.FromString(Managed.Common.Utils.Registry.GetRegistryValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\CYTETIX\\RalsaVel\\Server\\CloudConnector\\TunnelConnection", "MemoryLogLevel", RegistryView.Default, memLogLevel.ToString())); } catch { }
            var memLogSizeMb = 1.0;
            try
            {
                // Parsing uses the invariant culture, so a decimal point is expected on any
                // locale. For example, "2048" is clamped to 1024 and "-5" to 0.
                memLogSizeMb = double.Parse(Managed.Common.Utils.Registry.GetRegistryValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\CYTETIX\\RalsaVel\\Server\\CloudConnector\\TunnelConnection", "MemoryLogSizeMBPerService", RegistryView.Default, memLogSizeMb.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
                if (memLogSizeMb > 1024) { memLogSizeMb = 1024; }
                if (memLogSizeMb < 0) { memLogSizeMb = 0; }
            }
            catch { }


            LogLevel = logLevel;
            MemoryLogLevel = memLogLevel;
            MemoryLogSizeMBPerService = memLogSizeMb;
        }

        public static void RefreshConfiguration()
        {
            ConfigureLogger();
        }

        public static async Task RemoveLogAsync(int resourceId, TimeSpan timeOut)
        {
            await Task.Delay(timeOut);

            _resourceTarget?.RemoveLog(resourceId);
        }
        public static void RemoveLog(int resourceId)
        {
            _resourceTarget?.RemoveLog(resourceId);
        }
        public static void StartLog(int resourceId)
        {
            _resourceTarget?.StartLog(resourceId);
        }

        private static void ConfigureLogger()
        {
            var config = new LoggingConfiguration();

            var layout = "${longdate}\t${processid}\t${threadid}\t${level:uppercase=true}\t${stack}\t${scopeproperty:item=ResourceId}\t${scopenested:bottomFrames=-1:topFrames=-1:separator=|}\t${message}${onexception:$\r\n\t${exception:format=ToString,Data:maxInnerExceptionLevel=10:separator=\r\n\t:exceptionDataSeparator=\r\n\t}${stacktrace:format=DetailedFlat:topFrames=16:skipFrames=0:separator=\r\n\t}}";

            // Archives roll over at 16 MiB (16 × 1024 × 1024 bytes), and at most ten are kept.
            var file = new FileTarget("logfile") { FileName = "${var:LogPath}", Layout = layout, MaxArchiveFiles = 10, EnableFileDelete = true, ArchiveAboveSize = 16777216, KeepFileOpen = false };
            var asyncFile = new AsyncTargetWrapper(file) { Name = "logfileAtw", OverflowAction = AsyncTargetWrapperOverflowAction.Grow };
            config.AddTarget(asyncFile);
            // The file rule's minimum level defaults to Error, while the memory rule defaults to
            // Info, so the memory target holds more detail.
            config.LoggingRules.Add(new LoggingRule("*", LogLevel, asyncFile));

            // A size setting of 1.5 gives (int)(1.5 × 1048576) = 1572864 bytes. MaxSize is set
            // again because the initializer only runs when a new instance is created.
            var resource = _resourceTarget ?? new ResourceTarget("resource") { Layout = layout, IncludeScopeProperties = true, MaxSize = (int)(MemoryLogSizeMBPerService * 1024 * 1024) };
            resource.MaxSize = (int)(MemoryLogSizeMBPerService * 1024 * 1024);
            config.AddTarget(resource);
            config.LoggingRules.Add(new LoggingRule("*", MemoryLogLevel, resource));
            _resourceTarget = resource;

            config.Variables["LogPath"] = LogPath;
            LogManager.Configuration = config;
        }
    }
}
