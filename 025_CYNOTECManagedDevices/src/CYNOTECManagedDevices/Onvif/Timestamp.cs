/*
 * Records raw Stopwatch readings that convert to the time elapsed since this type was first used.
 */
using System.Diagnostics;

namespace CYNOTECManagedDevices.Onvif
{
    public class Timestamp
    {
        static readonly long Start = Stopwatch.GetTimestamp();
        /// <summary>
        /// Converts Stopwatch ticks to 100 ns TimeSpan ticks; at 3 MHz the factor is 3.33, so
        /// 3,000,000 ticks make one second.
        /// </summary>
        static readonly double TickFrequency = 10000000.0 / Stopwatch.Frequency;

        private Timestamp(long value)
        {
            Value = value;
        }

        public long Value { get; }

        public static Timestamp GetTimestamp()
        {
            return new Timestamp(Stopwatch.GetTimestamp());
        }

        public static implicit operator System.TimeSpan(Timestamp timeStamp)
        {
            long ticks = timeStamp.Value - Start;
            // Without high resolution, Stopwatch ticks already are TimeSpan ticks.
            return new System.TimeSpan(Stopwatch.IsHighResolution ? (long)(ticks * TickFrequency) : ticks);
        }
    }
}
