/*
 * Collects DbFile entries whose start times fall in the half-open window from StartTime up to
 * StartTime + Duration. Add enforces that window. Clone gives a new interval with its own list of
 * the same entries. GetLastFile returns the last list entry, or the default value when the list is
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxriVex
{
    public class DbInterval : ICloneable
    {
        #region Public Constructors

        public DbInterval(DateTime startTime, TimeSpan duration)
        {
            StartTime = startTime;
            Duration = duration;
        }

        #endregion Public Constructors

        #region Public Properties

        public int Count => Files.Count;
        public TimeSpan Duration { get; }

        public DateTime EndTime => StartTime + Duration;

        public List<DbFile> Files { get; } = new List<DbFile>();

        public DateTime StartTime { get; }

        #endregion Public Properties

        #region Public Methods

        object ICloneable.Clone()
        {
            return Clone();
        }

        public void Add(DbFile file)
        {
            // Example: with StartTime 10:00 and Duration 1h, 10:00 up to 10:59:59.999 is accepted,
            // and a file starting exactly at 11:00 throws.
            if (file.StartTime < StartTime || file.StartTime >= EndTime)
            {
                throw new InvalidOperationException("DbFile StartTime does not fit the interval");
            }
            Files.Add(file);
        }

        public DbInterval Clone()
        {
            DbInterval interval = new DbInterval(StartTime, Duration);
            // The clone gets its own List, so a later Add or Remove on one interval doesn't change
            // the other interval's list.
            interval.Files.AddRange(Files);
            return interval;
        }

        public DbFile GetLastFile()
        {
            return Files.LastOrDefault();
        }

        /// <summary>
        /// Returns false when the file isn't in the list; no window check is needed on removal.
        /// </summary>
        public bool Remove(DbFile file)
        {
            return Files.Remove(file);
        }

        #endregion Public Methods
    }
}
