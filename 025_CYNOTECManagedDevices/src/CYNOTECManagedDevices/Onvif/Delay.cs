/*
 * Holds a retry interval that starts at MinInterval and grows by a caller-supplied function,
 * always clamped into MinInterval..MaxInterval. For example, with a minimum of 1s, a maximum of
 * 30s and doubling, successive Increase calls give 2, 4, 8, 16, 30 and then 30 again; Reset
 * returns it to 1s.
 */
using System;

namespace CYNOTECManagedDevices.Onvif
{
    public class Delay
    {
        public Delay(TimeSpan minInterval, TimeSpan maxInterval, Func<TimeSpan, TimeSpan> calculateNextInterval)
        {
            MinInterval = minInterval;
            MaxInterval = maxInterval;
            CalculateNextInterval = calculateNextInterval;
            Reset();
        }

        public TimeSpan Interval { get; private set; }

        public TimeSpan MinInterval { get; set; }

        public TimeSpan MaxInterval { get; set; }

        public Func<TimeSpan, TimeSpan> CalculateNextInterval { get; set; }

        public void Reset()
        {
            Interval = MinInterval;
        }

        /// <summary>
        /// Returns true only when the computed interval fell below MinInterval and was raised: a
        /// result of 0.5s with a 1s minimum gives 1s and true, while a result capped at MaxInterval
        /// gives false.
        /// </summary>
        public bool Increase()
        {
            var newInterval = CalculateNextInterval(Interval);
            Interval = Clamp(newInterval, MinInterval, MaxInterval);
            return Interval > newInterval;
        }

        public override string ToString()
        {
            return $"{Interval}";
        }

        private static TimeSpan Clamp(TimeSpan value, TimeSpan min, TimeSpan max)
        {
            if (value < min)
                return min;
            if (value > max)
                return max;
            return value;
        }
    }
}
