/*
 * Checks that Trace.Write formats its arguments and appends a line to Trace.LogFile naming the
 * calling class and method.
 */
using System.IO;
using Xunit;

namespace Tests.Ralsavel
{
    public class TraceTests
    {
        [Fact]
        public void WriteAppendsFormattedLineNamingTheCaller()
        {
            global::Ralsavel.Diagnostics.Trace.Write("value {0}", 42);
            var lines = File.ReadAllLines(global::Ralsavel.Diagnostics.Trace.LogFile);
            Assert.Contains(lines, l => l.Contains("TraceTests.WriteAppendsFormattedLineNamingTheCaller: value 42"));
        }
    }
}
