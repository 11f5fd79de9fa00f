/*
 * Sets up NLog for the server with two outputs. The first is a rotating log file written through
 * an async queue. The second is an in-memory target that keeps recent rendered entries per
 * resource id. The static constructor registers the custom "stack" renderer and "resource" target
 * and builds the first configuration. The settings properties take effect only when
 * RefreshConfiguration rebuilds it. StartLog, RemoveLog and RemoveLogAsync forward to the single
 * in-memory target, which is kept across rebuilds.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Managed.Common.Logging;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.LayoutRenderers;
using NLog.Targets;
using NLog.Targets.Wrappers;

namespace OnvifLogging
{
    static class Logger
    {
        /// <summary>
        /// Handed to NLog as the LogPath variable and read only inside ConfigureLogger. Changes to
        /// this or to the level and size properties need RefreshConfiguration to apply.
        /// </summary>
        public static string LogPath { get; set; } = Path.Combine(Ralsavel.ProgramData.GetDirectory(), "Databases", "Databases.log");
        public static LogLevel LogLevel { get; set; } = LogLevel.Error;

        public static LogLevel MemoryLogLevel { get; set; } = LogLevel.Info;
        public static double MemoryLogSizeMBPerDatabase { get; set; } = 1;

        static Logger()
        {
            // Registration happens before ConfigureLogger so that the "${stack}" token in the
            // layout resolves to StackLayoutRenderer.
            LayoutRenderer.Register<StackLayoutRenderer>("stack");
            Target.Register<ResourceTarget>("resource");

            ConfigureLogger();
        }

        /// <summary>
        /// Assigns the same values as the property initializers and does not rebuild the NLog
        /// configuration. Call RefreshConfiguration afterwards for them to apply.
        /// </summary>
        public static void LoadSettingsFromRegistry()
        {
            var logLevel = LogLevel.Error;
            var memLevel = LogLevel.Info;
            double memSize = 1;

            LogLevel = logLevel;
            MemoryLogLevel = memLevel;
            MemoryLogSizeMBPerDatabase = memSize;
        }

        /// <summary>
        /// Обновляет конфигурацию NLog.
        /// </summary>
        public static void RefreshConfiguration()
        {
            ConfigureLogger();
        }

        /// <summary>
        /// Waits timeOut, then releases one use of the resource's in-memory log exactly as
        /// RemoveLog does.
        /// </summary>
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

            var fileTarget = new FileTarget("logfile")
            {
                FileName = "${var:LogPath}",
                Layout = layout,
                MaxArchiveFiles = 10,
                EnableFileDelete = true,
                ArchiveAboveSize = 16 * 1024 * 1024,
                ArchiveSuffixFormat = ".{#}",
                KeepFileOpen = false
            };

            // With Grow, queued events are neither dropped nor blocked when the file writer falls
            // behind; the queue's memory grows instead.
            var asyncWrapper = new AsyncTargetWrapper(fileTarget) { Name = "logfileAtw", OverflowAction = AsyncTargetWrapperOverflowAction.Grow };

            config.AddTarget(asyncWrapper);
            config.LoggingRules.Add(new LoggingRule("*", LogLevel, asyncWrapper));

            // The existing target is reused so per-resource logs survive a refresh, and its
            // MaxSize is reset from MemoryLogSizeMBPerDatabase (1 gives 1048576 bytes). Logs
            // already started keep the size they read when created.
            var resourceLog = _resourceTarget ?? new ResourceTarget("resource") { Layout = layout, IncludeScopeProperties = true, MaxSize = (int)(MemoryLogSizeMBPerDatabase * 1024 * 1024) };
            resourceLog.MaxSize = (int)(MemoryLogSizeMBPerDatabase * 1024 * 1024);
            config.AddTarget(resourceLog);
            config.LoggingRules.Add(new LoggingRule("*", MemoryLogLevel, resourceLog));
            _resourceTarget = resourceLog;

            config.Variables["LogPath"] = LogPath;
            LogManager.Configuration = config;
        }

        private static ResourceTarget _resourceTarget = null;
    }
}
