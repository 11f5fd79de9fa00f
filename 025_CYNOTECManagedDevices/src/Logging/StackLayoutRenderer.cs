/*
 * NLog layout renderer, registered as "stack", that writes where a log call came from as
 * "file(line): Class::Method". It starts at the user frame index NLog supplies and walks the
 * captured stack. It takes the first frame whose method is not on an ILogger type, a
 * LayoutRenderer or LoggerExtensions, and is not marked TracingIgnoreStackFrame. When no frame
 * qualifies, it writes nothing.
 */
using NLog;
using NLog.LayoutRenderers;
using NLog.Config;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using Ralsavel.Diagnostics;
using IMessage = Logging.ILogger;

namespace Logging
{
    [LayoutRenderer("stack")]
    internal class StackLayoutRenderer : LayoutRenderer, IUsesStackTrace
    {
        /// <summary>
        /// WithSource makes NLog capture the stack trace with file and line data for this renderer.
        /// </summary>
        public StackTraceUsage StackTraceUsage
        {
            get { return StackTraceUsage.WithSource; }
        }
        protected override void Append(StringBuilder builder, LogEventInfo logEvent)
        {
            logEvent.StackTrace.GetFrames();

            builder.Append(FormatStackFrame(GetLowerStackFrame(logEvent.StackTrace, logEvent.UserStackFrameNumber)));
        }

        private static string FormatStackFrame(StackFrame frame)
        {
            if (frame == null)
            {
                return "";
            }

            MethodBase method = frame.GetMethod();
            String clsName = method.DeclaringType?.Name ?? "";
            return string.Format("{0}({1}): {2}::{3}", Path.GetFileName(frame.GetFileName()), frame.GetFileLineNumber(), clsName, method.Name);
        }

        private static StackFrame GetLowerStackFrame(StackTrace stackTrace, int start)
        {
            StackFrame[] frames = stackTrace.GetFrames();
            if (frames == null)
            {
                return null;
            }

            for (int i = start, len = frames.Length; i < len; ++i)
            {
                StackFrame frame = frames[i];
                var method = frame.GetMethod();
                Type type = method.DeclaringType;
                // IMessage is an alias of ILogger, so this check skips frames in any logger
                // implementation.
                if (!typeof(IMessage).IsAssignableFrom(type)
                    && !typeof(LayoutRenderer).IsAssignableFrom(type)
                    && !typeof(LoggerExtensions).IsAssignableFrom(type)
                    && method.GetCustomAttributes(typeof(TracingIgnoreStackFrameAttribute), false).Length == 0)
                {
                    return frame;
                }
            }

            return null;
        }
    }
}
