/*
 * Gives a process-wide monotonic time stamp, measured as time elapsed since the shared Default
 * instance started its stopwatch.
 */
namespace CYNOTECManagedDevices.Onvif
{
    using System;
    using System.Diagnostics;

    public class TimeStamp
    {
        public static readonly TimeStamp Default = new TimeStamp();

        private readonly Stopwatch _stopwatch = Stopwatch.StartNew();

        private TimeSpan Current
        {
            get
            {
                // The lock serializes concurrent reads of the shared stopwatch.
                lock (_stopwatch)
                {
                    return _stopwatch.Elapsed;
                }
            }
        }

        public static TimeSpan GetTimeStamp()
        {
            return (Default.Current);
        }
    }
}
