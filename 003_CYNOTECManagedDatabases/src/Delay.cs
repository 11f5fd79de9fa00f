using System;

namespace CYNOTECManagedDatabases
{
    /// <summary>
    /// Holds a growing delay: Increment adds Step until Maximum is reached, and Reset returns to
    /// the starting value.
    /// </summary>
    internal class Delay
    {
        #region props
        public TimeSpan Maximum { get; }

        public TimeSpan Step { get; }

        public TimeSpan Value { get; private set; }

        private TimeSpan InitialValue { get; }

        #endregion

        #region .ctor
        public Delay(TimeSpan value, TimeSpan step, TimeSpan maximum)
        {
            InitialValue = value;

            Value = value;

            Step = step;

            Maximum = maximum;
        }

        #endregion

        #region public
        public void Increment()
        {
            Value = Calculate(Value, Step, Maximum);
        }

        public void Reset()
        {
            Value = InitialValue;
        }
        #endregion

        #region private
        /// <summary>
        /// Step is added only while below the maximum, and the result is clamped. With 2 s, step 5
        /// s and maximum 10 s: 2 → 7 → 10 → 10. A start of 15 s is clamped straight to 10 s.
        /// </summary>
        private static TimeSpan Calculate(TimeSpan value, TimeSpan step, TimeSpan maximum)
        {
            if (value < maximum)
            {
                value += step;
            }

            if (value > maximum)
            {
                value = maximum;
            }

            return value;
        }
        #endregion
    }
}
