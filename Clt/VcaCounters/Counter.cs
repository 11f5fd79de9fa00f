using System;
using System.Collections.Generic;

namespace Clt.VcaCounters
{
    public enum VcaCounterVisualStyle
    {
        Filled,
        Outlined
    }

    /// <summary>A video-analytics counter of a channel with its values per interval, as the server reports them.</summary>
    public class Counter
    {
        public string Name { get; set; }
        public int ChannelId { get; set; }
        public int DeviceCounterId { get; set; }

        /// <summary>The colour the counter is drawn in, as an external-service colour string.</summary>
        public string Color { get; set; }

        public VcaCounterVisualStyle VisualStyle { get; set; }

        /// <summary>Set by the caller: an Exception when the counter's values could not be read.</summary>
        public object Tag { get; set; }

        public List<Value> Values { get; set; } = new List<Value>();
    }

    /// <summary>A counter's readings over one interval: its value at the start and end, and the extremes and average.</summary>
    public class Value
    {
        /// <summary>The interval's number, counted from the start of the report.</summary>
        public int Interval { get; set; }

        public DateTime IntervalTime { get; set; }
        public int StartValue { get; set; }
        public int EndValue { get; set; }
        public int MinValue { get; set; }
        public int MaxValue { get; set; }
        public double AverageValue { get; set; }
    }
}
