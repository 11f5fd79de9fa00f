/*
 * Represents an immutable span between two DateTime values, with both ends inclusive. It offers
 * containment, overlap and ordering against single instants. Here interval < time means the
 * interval ended before time, and time < interval means time precedes its start. The <= and >=
 * forms also accept an instant the interval contains. Equality and hashing compare both ends
 * exactly.
 */
using System;
using JetBrains.Annotations;

namespace CSM.Common
{
    public readonly struct TimeInterval : IEquatable<TimeInterval>
    {
        /// <summary>
        /// Nothing checks that firstTime is not after lastTime. A reversed pair gives a negative
        /// Length, and Contains is false for every time.
        /// </summary>
        public TimeInterval(DateTime firstTime, DateTime lastTime)
        {
            FirstTime = firstTime;
            LastTime = lastTime;
        }

        public TimeInterval(DateTime firstTime, TimeSpan length)
            : this(firstTime, firstTime + length)
        {
        }

        public DateTime FirstTime { get; }
        public DateTime LastTime { get; }
        public TimeSpan Length => LastTime - FirstTime;

        public override string ToString()
        {
            return string.Format("{0} - {1}", FirstTime, LastTime);
        }

        public bool Intersects(TimeInterval interval)
        {
            // Touching intervals count as overlapping: [9:00,10:00] and [10:00,11:00] compare
            // 10:00 with 10:00 and give true from either side.
            return FirstTime < interval.FirstTime ? LastTime >= interval.FirstTime : FirstTime <= interval.LastTime;
        }

        public bool Contains(DateTime time)
        {
            // DateTime comparison uses ticks only, so values of different Kind are compared
            // without conversion.
            return FirstTime <= time && time <= LastTime;
        }

        public static bool operator ==(TimeInterval first, TimeInterval second)
        {
            return first.FirstTime == second.FirstTime && first.LastTime == second.LastTime;
        }

        public static bool operator !=(TimeInterval first, TimeInterval second)
        {
            return !(first == second);
        }

        public bool Equals(TimeInterval other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is TimeInterval interval && Equals(interval);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (FirstTime.GetHashCode() * 397) ^ LastTime.GetHashCode();
            }
        }

        public static bool operator <(TimeInterval interval, DateTime time)
        {
            return interval.LastTime < time;
        }

        public static bool operator <=(TimeInterval interval, DateTime time)
        {
            // For [9:00,10:00], interval <= 9:30 and interval <= 11:00 are true, while interval <=
            // 8:00 is false.
            return interval.Contains(time) || interval < time;
        }

        public static bool operator >(TimeInterval interval, DateTime time)
        {
            return interval.FirstTime > time;
        }

        public static bool operator >=(TimeInterval interval, DateTime time)
        {
            return interval.Contains(time) || interval > time;
        }

        public static bool operator <(DateTime time, [NotNull] TimeInterval interval)
        {
            return time < interval.FirstTime;
        }

        public static bool operator <=(DateTime time, [NotNull] TimeInterval interval)
        {
            return interval.Contains(time) || time < interval;
        }

        public static bool operator >(DateTime time, [NotNull] TimeInterval interval)
        {
            return time > interval.LastTime;
        }

        public static bool operator >=(DateTime time, [NotNull] TimeInterval interval)
        {
            return interval.Contains(time) || time > interval;
        }
    }
}
