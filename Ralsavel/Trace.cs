/*
 * Every Write and Assert overload ends in WriteLine, which builds one line from the local time,
 * the managed thread id and the calling method, then appends it to LogFile under a lock.
 * LogDirectory is worked out again on each access through ProgramData.GetDirectory, which also
 * creates the data folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Ralsavel.Diagnostics
{
    /// <summary>Marks a method that Trace skips when it names the caller of a log line.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, Inherited = false)]
    public sealed class TracingIgnoreStackFrameAttribute : Attribute
    {
    }

    /// <summary>The product's trace log: one line a call in Trace.log under LogDirectory, headed by time, thread and calling method.</summary>
    public static class Trace
    {
        private static readonly object Sync = new object();

        public static string LogDirectory
        {
            get { return Path.Combine(ProgramData.GetDirectory(), "Logs"); }
        }

        public static string LogFile
        {
            get { return Path.Combine(LogDirectory, "Trace.log"); }
        }

        [TracingIgnoreStackFrame]
        public static void Write()
        {
            WriteLine(string.Empty);
        }

        [TracingIgnoreStackFrame]
        public static void Write(string message)
        {
            WriteLine(message);
        }

        [TracingIgnoreStackFrame]
        public static void Write(string format, params object[] args)
        {
            // With no arguments the text is written as given, so braces in a plain message don't
            // reach string.Format, which would throw on them.
            WriteLine(args == null || args.Length == 0 ? format : string.Format(format, args));
        }

        [TracingIgnoreStackFrame]
        public static void Write(Exception exception)
        {
            WriteLine(exception == null ? "null exception" : exception.ToString());
        }

        [TracingIgnoreStackFrame]
        public static void Assert(bool condition)
        {
            Assert(condition, null);
        }

        [TracingIgnoreStackFrame]
        public static void Assert(bool condition, string message)
        {
            // Frame 1 leaves out this method's own frame; the true argument adds file and line
            // details where symbols allow.
            if (!condition)
                WriteLine("Assertion failed" + (string.IsNullOrEmpty(message) ? string.Empty : ": " + message) + Environment.NewLine + new StackTrace(1, true));
        }

        [TracingIgnoreStackFrame]
        private static void WriteLine(string message)
        {
            // The time and the caller are taken before the lock, so under contention lines can
            // land in the file out of timestamp order.
            var line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}: {3}", DateTime.Now, Environment.CurrentManagedThreadId, Caller(), message);
            lock (Sync)
            {
                try
                {
                    // The folder is created on every write, so a deleted Logs folder comes back;
                    // I/O and access errors are swallowed and the line is lost.
                    Directory.CreateDirectory(LogDirectory);
                    File.AppendAllText(LogFile, line + Environment.NewLine);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        private static string Caller()
        {
            // For a method Foo that calls Trace.Write("x"), the frames are WriteLine, Write and
            // Foo; both Trace methods are marked, so the result is Foo's full type name, a dot and
            // Foo. A null frame array gives an empty name.
            foreach (var frame in new StackTrace(1, false).GetFrames() ?? new StackFrame[0])
            {
                var method = frame.GetMethod();
                if (method == null || method.GetCustomAttributes(typeof(TracingIgnoreStackFrameAttribute), false).Length > 0)
                    continue;
                return (method.DeclaringType == null ? string.Empty : method.DeclaringType.FullName + ".") + method.Name;
            }
            return string.Empty;
        }
    }
}
