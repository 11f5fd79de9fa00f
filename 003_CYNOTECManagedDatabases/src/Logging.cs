/*
 * Sets up NLog once per process so every logger writes tab-separated lines with caller location
 * and diagnostic context, through an asynchronous wrapper, into a size-rotated file. The minimum
 * level comes from the registry and falls back to Error. StackLayoutRenderer supplies the caller
 * location by skipping frames that belong to logging code.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using NLog;
using NLog.Config;
using NLog.LayoutRenderers;
using NLog.Layouts;
using NLog.Targets;
using NLog.Targets.Wrappers;

namespace CYNOTECManagedDatabases;

public static class Logging
{
    private static readonly object Lock = new object();
    private static bool _initialized;

    public static void ConfigureLogger()
    {
        // The flag is set before any configuration runs, so later calls return at once, even while
        // the first call is still configuring.
        lock (Lock)
        {
            if (_initialized)
                return;
            _initialized = true;
        }

        // Registered before the layout text is assigned to the file target, which is where
        // ${stack} gets resolved.
        LayoutRenderer.Register<StackLayoutRenderer>("stack");

        var config = new LoggingConfiguration();
        config.LoggingRules.Clear();

        const string layout = "${longdate}\t${processid}\t${threadid}\t" +
                              "${level:uppercase=true}\t${logger}\t${stack}\t${mdlc:item=DeviceId} ${mdlc:item=Host} ${mdlc:item=Channel}\t" +
                              "${ndlc:bottomFrames=-1:topFrames=-1:separator=|}\t${message}" +
                              "${onexception:$\r\n\t${exception:format=ToString,Data:maxInnerExceptionLevel=10:separator=\r\n\t:exceptionDataSeparator=\r\n\t}${stacktrace:format=DetailedFlat:topFrames=16:skipFrames=0:separator=\r\n\t}}";
        var logFile = Ralsavel.Diagnostics.Trace.LogDirectory + "/ManagedDatabases/ManagedDatabases.log";

        // Rotates at 16 * 0x100000 = 16,777,216 bytes and keeps up to 10 archives with a ".{#}"
        // suffix.
        var fileTarget = new FileTarget("logfile")
        {
            FileName = logFile,
            Layout = layout,
            MaxArchiveFiles = 10,
            EnableFileDelete = true,
            ArchiveAboveSize = 16 * 0x100000,
            ArchiveSuffixFormat = ".{#}"
        };
        fileTarget.OptimizeBufferReuse = true;

        // With Grow, a burst of events enlarges the queue instead of discarding events or blocking
        // callers.
        var logFileAsync = new AsyncTargetWrapper(fileTarget)
        {
            Name = "logfileAtw",
            OverflowAction = AsyncTargetWrapperOverflowAction.Grow
        };

        config.AddTarget(logFileAsync);
        // Error stays the level when the registry value is missing or LogLevel.FromString rejects
        // its text.
        var logLevel = LogLevel.Error;
        try
        {
            logLevel = LogLevel.FromString(Utils.ReadRegistryValue(
                "HKEY_LOCAL_MACHINE\\SOFTWARE\\CYTETIX\\RalsaVel\\Server\\ManagedDatabases", "LogLevel", logLevel.ToString()));
        }
        catch
        {
            // ignored
        }

        config.LoggingRules.Add(new LoggingRule("*", logLevel, logFileAsync));

        LogManager.Configuration = config;
    }
}

/// <summary>
/// Writes the caller frame as "File.cs(42): Class::Method", or an empty string when no frame
/// qualifies.
/// </summary>
[LayoutRenderer("stack")]
class StackLayoutRenderer : LayoutRenderer
{
    protected override void Append(StringBuilder builder, LogEventInfo logEvent)
    {
        builder.Append(FormatStackFrame(GetLowerStackFrame(logEvent.StackTrace, logEvent.UserStackFrameNumber)));
    }

    private static string FormatStackFrame(StackFrame frame)
    {
        if (frame == null)
            return "";
        var method = frame.GetMethod();
        var className = method.DeclaringType?.Name ?? "";
        // A frame without file information gives an empty file name and line number 0.
        return string.Format("{0}({1}): {2}::{3}",
            Path.GetFileName(frame.GetFileName()),
            frame.GetFileLineNumber(),
            className,
            method.Name);
    }

    private static StackFrame GetLowerStackFrame(StackTrace stackTrace, int start)
    {
        var frames = stackTrace.GetFrames();
        if (frames == null)
            return null;
        // Starts at the frame NLog marks as the user's call and skips frames from ILogger types,
        // layout renderers and methods marked TracingIgnoreStackFrameAttribute.
        for (var i = start; i < frames.Length; ++i)
        {
            var frame = frames[i];
            var method = frame.GetMethod();
            var type = method.DeclaringType;
            if (typeof(ILogger).IsAssignableFrom(type) ||
                typeof(LayoutRenderer).IsAssignableFrom(type) ||
                method.GetCustomAttributes(typeof(Ralsavel.Diagnostics.TracingIgnoreStackFrameAttribute),
                    false).Length > 0)
                continue;
            return frame;
        }

        return null;
    }
}
