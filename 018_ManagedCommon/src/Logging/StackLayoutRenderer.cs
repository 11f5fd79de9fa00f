/*
 * Renders a stack frame as "file(line): Type::Method", for example "Worker.cs(42): Worker::Run".
 * The frame is the first one, from NLog's user frame onward, that belongs to no logger, layout
 * renderer or LoggerExtensions and is not marked IgnoreStackFrame.
 */
using NLog;
using NLog.LayoutRenderers;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Managed.Common.Logging
{
    [LayoutRenderer("stack")]
    public class StackLayoutRenderer : LayoutRenderer
    {
        protected override void Append(StringBuilder builder, LogEventInfo logEvent)
        {
            builder.Append(FormatStackFrame(GetLowerStackFrame(logEvent.StackTrace, logEvent.UserStackFrameNumber)));
        }

        private static string FormatStackFrame(StackFrame frame)
        {
            if (frame == null)
                return "";

            MethodBase method = frame.GetMethod();

            string typeName = method.DeclaringType?.Name ?? "";

            // Without debug symbols the file name comes out empty and the line number is 0.
            return $"{Path.GetFileName(frame.GetFileName())}({frame.GetFileLineNumber()}): {typeName}::{method.Name}";
        }

        private static StackFrame GetLowerStackFrame(StackTrace stackTrace, int start)
        {
            StackFrame[] frames = stackTrace.GetFrames();

            // If there are no frames, or none pass the filters, an empty string is rendered.
            if (frames == null)
                return null;

            for (int idx = start; idx < frames.Length; idx++)
            {
                StackFrame frame = frames[idx];

                MethodBase method = frame.GetMethod();
                Type declaringType = method.DeclaringType;

                // The attribute is read with inherit set to false, so it must be on the method
                // itself; a method with no declaring type passes the type test.
                if (!(typeof(ILogger).IsAssignableFrom(declaringType) || typeof(LayoutRenderer).IsAssignableFrom(declaringType) || typeof(LoggerExtensions).IsAssignableFrom(declaringType)))
                {
                    if (method.GetCustomAttributes(typeof(IgnoreStackFrameAttribute), false).Length == 0)
                        return frame;
                }
            }

            return null;
        }
    }

    public class IgnoreStackFrameAttribute : Attribute
    {
    }
}
