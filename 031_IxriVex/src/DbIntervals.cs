using System;
using System.Collections.Generic;
using System.Linq;

namespace IxriVex
{
    /// <summary>
    /// The data files grouped by the interval their start time falls in. Interval starts are
    /// whole multiples of the interval length counted in UTC ticks.
    /// </summary>
    public class DbIntervals
    {
        private readonly SortedDictionary<DateTime, DbInterval> _intervals = new SortedDictionary<DateTime, DbInterval>();

        public DbIntervals(TimeSpan interval)
        {
            Interval = interval;
        }

        public TimeSpan Interval { get; }

        /// <summary>
        /// Copies in ascending start order, safe to read while files are added.
        /// </summary>
        public DbInterval[] GetIntervals()
        {
            lock (_intervals)
            {
                return _intervals.Values.Select(x => x.Clone()).ToArray();
            }
        }

        public DateTime GetIntervalStart(DateTime time)
        {
            var ticks = time.AsUtc().Ticks;
            return new DateTime(ticks - ticks % Interval.Ticks, DateTimeKind.Utc);
        }

        internal void Add(DbFile file)
        {
            lock (_intervals)
            {
                var start = GetIntervalStart(file.StartTime);
                _intervals.GetOrCreate(start, () => new DbInterval(start, Interval)).Add(file);
            }
        }

        internal DbFile GetLastFile(DateTime start)
        {
            lock (_intervals)
            {
                return _intervals.TryGetValue(start, out var interval) ? interval.GetLastFile() : null;
            }
        }
    }
}
