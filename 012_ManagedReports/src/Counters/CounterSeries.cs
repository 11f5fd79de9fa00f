using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace ManagedReports.Counters
{
    /// <summary>One value of a chart series: where it is drawn (Time), the time it stands for, and the value.</summary>
    public class CounterValue
    {
        public DateTime Time { get; set; }
        public DateTime ActualTime { get; set; }
        public int Value { get; set; }
    }

    /// <summary>A chart series: a counter's values over time, or one slice of a pie (Value).</summary>
    public class CounterSeries
    {
        // Kept boxed, so that the series itself does not need the WPF colour type to be loaded.
        private object _color;

        public string Title { get; set; }

        /// <summary>Null draws the series in the chart's own colour.</summary>
        public Color? Color
        {
            get => (Color?)_color;
            set => _color = value;
        }

        public bool IsHatched { get; set; }
        public List<CounterValue> Values { get; } = new List<CounterValue>();
        public object Tag { get; set; }

        /// <summary>The pie slice value.</summary>
        public int Value { get; set; }

        public override string ToString()
        {
            return Title;
        }
    }

    public class PrintCompletedEventArgs : EventArgs
    {
        public byte[] Data { get; set; }
        public Exception Exception { get; set; }
    }

    public static class IntervalHelper
    {
        /// <summary>
        /// The part of a day that a time-of-day filter lets through: a whole day without a filter
        /// or with equal bounds; an end of midnight is the end of the day, and a start after the
        /// end wraps past midnight (22:00 - 06:00 is 8 hours).
        /// </summary>
        public static TimeSpan GetDayLength(Tuple<TimeSpan, TimeSpan> interval)
        {
            var day = TimeSpan.FromDays(1.0);
            if (interval == null || interval.Item1 == interval.Item2)
                return day;
            if (interval.Item1 < interval.Item2)
                return interval.Item2 - interval.Item1;
            return day - interval.Item1 + interval.Item2;
        }
    }
}
