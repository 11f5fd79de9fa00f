/*
 * Configures NLog for the service with two outputs: a log file that is archived by size and fed
 * through an async queue, and an in-memory per-resource target that callers read, start and clear
 * by resource id. The static constructor registers the custom stack renderer and resource target,
 * then builds the configuration from the property defaults. LoadSettingsFromRegistry only updates
 * the properties, so RefreshConfiguration must run after it for new values to apply. The in-memory
 * target is created once and reused on every rebuild.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using ActiveGuard.Serialization;
using Managed.Common.Logging;
using Microsoft.Win32;
using NLog;
using NLog.Common;
using NLog.Config;
using NLog.Layouts;
using NLog.LayoutRenderers;
using NLog.Targets;
using NLog.Targets.Wrappers;

namespace ActiveGuard.Service
{
    public static class Logging
    {
        /// <summary>
        /// The single in-memory target that every rebuild shares. It is set by the first
        /// ConfigureLogger run.
        /// </summary>
        private static ResourceTarget _resourceTarget;

        static Logging()
        {
            // The renderer is registered before ConfigureLogger so that Layout.FromString can
            // resolve ${stack} in the layout.
            LayoutRenderer.Register<StackLayoutRenderer>("stack");
            Target.Register<ResourceTarget>("resource");

            // The property initializers have already run, so this first build uses Error, Info and
            // 1 MB.
            ConfigureLogger();
        }

        /// <summary>
        /// Path to service log file.
        /// </summary>
        public static string LogPath { get; set; } = Path.Combine(Ralsavel.ProgramData.GetDirectory(), @"Services\ActiveGuard", "ActiveGuard.Service.log");

        /// <summary>
        /// Level of logging messages to disk.
        /// </summary>
        public static LogLevel LogLevel { get; set; } = LogLevel.Error;

        /// <summary>
        /// Level of memory logging messages. 
        /// </summary>
        public static LogLevel MemoryLogLevel { get; set; } = LogLevel.Info;

        /// <summary>
        /// Maximum allowed size of each resource log.
        /// </summary>
        public static double MemoryLogSizeMBPerService { get; set; } = 1;

        /// <summary>
        /// Returns the entries held for one resource, starting from the request's timestamp, along
        /// with the timestamp for the next call. Returns null when no target exists or TryGetLog
        /// reports failure.
        /// </summary>
        public static LogResponse GetLog(int resourceId, LogRequest logRequest)
        {
            if (_resourceTarget == null)
                return null;

            if (_resourceTarget.TryGetLog(resourceId, logRequest.TimeStamp, out var entries, out var timeStamp))
                return new LogResponse { TimeStamp = timeStamp, Entries = entries };

            return null;
        }

        /// <summary>
        /// Each value is read separately, with the current default passed as the fallback. A failed
        /// read or parse keeps that default: Error, Info or 1 MB.
        /// </summary>
        public static void LoadSettingsFromRegistry()
        {
            LogLevel level = LogLevel.Error;
            try
            {
                level = LogLevel.FromString(Managed.Common.Utils.Registry.GetRegistryValue<string>(@"HKEY_LOCAL_MACHINE\SOFTWARE\CYTETIX\RalsaVel\Server\Services\ActiveGuard", nameof(LogLevel), RegistryView.Default, level.ToString()));
            }
            catch
            {
            }

            LogLevel memoryLevel = LogLevel.Info;
            try
            {
                memoryLevel = LogLevel.FromString(Managed.Common.Utils.Registry.GetRegistryValue<string>(@"HKEY_LOCAL_MACHINE\SOFTWARE\CYTETIX\RalsaVel\Server\Services\ActiveGuard", nameof(MemoryLogLevel), RegistryView.Default, memoryLevel.ToString()));
            }
            catch
            {
            }

            double memorySize = 1;
            try
            {
                memorySize = double.Parse(Managed.Common.Utils.Registry.GetRegistryValue<string>(@"HKEY_LOCAL_MACHINE\SOFTWARE\CYTETIX\RalsaVel\Server\Services\ActiveGuard", nameof(MemoryLogSizeMBPerService), RegistryView.Default, memorySize.ToString(CultureInfo.InvariantCulture)));
                // Clamped to the range 0 to 1024 MB, so a stored 2048 becomes 1024 and -5 becomes
                // 0.
                if (memorySize > 1024)
                    memorySize = 1024;
                if (memorySize < 0)
                    memorySize = 0;
            }
            catch
            {
            }

            // The properties are assigned only after all three reads. Nothing is reconfigured
            // here.
            LogLevel = level;
            MemoryLogLevel = memoryLevel;
            MemoryLogSizeMBPerService = memorySize;
        }

        public static void RefreshConfiguration()
        {
            ConfigureLogger();
        }

        /// <summary>
        /// Removal waits for timeOut. If no target exists, the call does nothing after the wait.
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

        /// <summary>
        /// Builds a fresh configuration on every call from the current property values, then
        /// replaces LogManager.Configuration at the end.
        /// </summary>
        private static void ConfigureLogger()
        {
            var config = new LoggingConfiguration();

            // Tab-separated fields: time, process, thread, level, the custom stack, the ResourceId
            // scope property, all nested scopes joined by |, then the message. If an exception is
            // attached, its details follow on tab-indented lines, with up to 10 inner levels and
            // 16 stack frames.
            const string layout = @"${longdate}" +
                                  "\t${processid}" +
                                  "\t${threadid}" +
                                  "\t${level:uppercase=true}" +
                                  "\t${stack}" +
                                  "\t${scopeproperty:item=ResourceId}" +
                                  "\t${scopenested:bottomFrames=-1:topFrames=-1:separator=|}" +
                                  "\t${message}" +
                                  "${onexception:$\r\n\t${exception:format=ToString,Data:maxInnerExceptionLevel=10:separator=\r\n\t:exceptionDataSeparator=\r\n\t}${stacktrace:format=DetailedFlat:topFrames=16:skipFrames=0:separator=\r\n\t}}";

            // The file name is a variable bound below to LogPath. The file is archived above 16 MB
            // (16777216 bytes) with numbered suffixes, 10 archives are kept, and the file is not
            // held open between writes.
            var fileLogTarget = new FileTarget("logfile")
            {
                FileName = @"${var:LogPath}",
                Layout = Layout.FromString(layout),
                MaxArchiveFiles = 10,
                EnableFileDelete = true,
                ArchiveAboveSize = 16777216,
                ArchiveSuffixFormat = ".{#}",
                KeepFileOpen = false
            };

            // Writes are queued to a background thread. With Grow, the queue expands when full
            // instead of dropping messages or blocking.
            var fileLogAsync = new AsyncTargetWrapper(fileLogTarget)
            {
                Name = "logfileAtw",
                OverflowAction = AsyncTargetWrapperOverflowAction.Grow
            };
            
            config.AddTarget(fileLogAsync);
            // The level is read from LogLevel at build time, and messages at or above it go to the
            // file.
            config.LoggingRules.Add(new LoggingRule("*", LogLevel, fileLogAsync));

            // Reusing the existing target keeps its collected per-resource entries across
            // rebuilds. Its layout and scope settings are set only when it is first created.
            var cachedLogTarget = _resourceTarget ?? new ResourceTarget("resource")
            {
                Layout = Layout.FromString(layout),
                IncludeScopeProperties = true
            };
            
            // Converts megabytes to bytes and truncates to int, so 1 gives 1048576 and the 1024
            // cap gives 1073741824, which still fits in an int. This is applied on every rebuild,
            // including reuse.
            cachedLogTarget.MaxSize = (int)(MemoryLogSizeMBPerService * 1024 * 1024);

            config.AddTarget(cachedLogTarget);
            config.LoggingRules.Add(new LoggingRule("*", MemoryLogLevel, cachedLogTarget));
            _resourceTarget = cachedLogTarget;
            
            // Binds ${var:LogPath}, so a changed LogPath takes effect on the next rebuild.
            config.Variables["LogPath"] = Layout.FromString(LogPath);

            // Assigning the configuration activates it and replaces the previous one.
            LogManager.Configuration = config;
        }
    }
}
