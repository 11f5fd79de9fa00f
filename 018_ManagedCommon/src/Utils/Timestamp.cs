/*
 * Wraps raw Stopwatch ticks; converting to TimeSpan gives the time since Start, which is read once
 * when the type's static fields are initialized.
 */
using System;
using System.Diagnostics;

namespace Managed.Common.Utils
{
    public struct Timestamp
    {
        #region Static fields

        private static readonly long Start = Stopwatch.GetTimestamp();
        /// <summary>
        /// Converts Stopwatch ticks to 100 ns TimeSpan ticks: a 3,000,000 Hz counter gives a factor
        /// of 3.333…, so 3,000,000 elapsed ticks (one second) become 10,000,000.
        /// </summary>
        private static readonly double TickFrequency = 1e7 / Stopwatch.Frequency;

        #endregion

        #region Constructors

        private Timestamp(long value)
        {
            Value = value;
        }

        #endregion

        #region Properties

        public long Value { get; }

        #endregion

        #region Static methods

        public static Timestamp GetTimestamp()
        {
            return new Timestamp(Stopwatch.GetTimestamp());
        }

        #endregion

        #region Operators

        public static implicit operator TimeSpan(Timestamp timeStamp)
        {
            long elapsedTicks = timeStamp.Value - Start;

            return new TimeSpan(Stopwatch.IsHighResolution ? (long)(elapsedTicks * TickFrequency) : elapsedTicks);
        }

        #endregion
    }
}
