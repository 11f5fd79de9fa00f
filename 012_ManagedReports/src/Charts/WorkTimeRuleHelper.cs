/*
 * Attached properties that turn a list of working days and a daily working-time window into
 * DevExpress workday and work-time settings on a ManualDateTimeScaleOptions. Each change callback
 * casts its target to ManualDateTimeScaleOptions and rewrites that object's settings from scratch.
 * The two properties are independent and can be set in either order. Working time becomes one
 * WorkTimeRule covering all seven days, with one interval or two depending on whether the window
 * crosses midnight.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Charts;

namespace ManagedReports.Charts
{
    public class WorkTimeRuleHelper
    {
        /// <summary>
        /// These flags are OR-ed together to form the rule's Weekdays value and GetWeekdays' result
        /// for null.
        /// </summary>
        private static readonly Weekday WholeWeek = Weekday.Monday | Weekday.Tuesday | Weekday.Wednesday | Weekday.Thursday | Weekday.Friday | Weekday.Saturday | Weekday.Sunday;
        private static readonly Dictionary<DayOfWeek, Weekday> WeekdaysDictionary = new Dictionary<DayOfWeek, Weekday>()
        {            
            {DayOfWeek.Monday, Weekday.Monday },
            {DayOfWeek.Tuesday, Weekday.Tuesday },
            {DayOfWeek.Wednesday, Weekday.Wednesday },
            {DayOfWeek.Thursday, Weekday.Thursday },
            {DayOfWeek.Friday, Weekday.Friday},
            {DayOfWeek.Saturday, Weekday.Saturday},
            {DayOfWeek.Sunday, Weekday.Sunday}
        };

        public static readonly DependencyProperty WorkingDaysProperty = DependencyProperty.RegisterAttached("WorkingDays", typeof(IEnumerable<DayOfWeek>), typeof(WorkTimeRuleHelper), new UIPropertyMetadata(null, OnWorkingDaysChanged));
        public static readonly DependencyProperty WorkingTimeProperty = DependencyProperty.RegisterAttached("WorkingTime", typeof(Tuple<TimeSpan, TimeSpan>), typeof(WorkTimeRuleHelper), new UIPropertyMetadata(null, OnWorkingTimeChanged));

        public static IEnumerable<DayOfWeek> GetWorkingDays(DependencyObject d)
        {            
            return (IEnumerable<DayOfWeek>)d.GetValue(WorkingDaysProperty);
        }
        public static void SetWorkingDays(DependencyObject d, IEnumerable<DayOfWeek> value)
        {            
            d.SetValue(WorkingDaysProperty, value);
        }
        
        public static Tuple<TimeSpan, TimeSpan> GetWorkingTime(DependencyObject d)
        {
            return (Tuple<TimeSpan, TimeSpan>)d.GetValue(WorkingTimeProperty);
        }
        public static void SetWorkingTime(DependencyObject d, Tuple<TimeSpan, TimeSpan> value)
        {
            d.SetValue(WorkingTimeProperty, value);
        }

        private static void OnWorkingDaysChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scaleOptions = (ManualDateTimeScaleOptions)d;
            // A non-null list turns on WorkdaysOnly with the OR-ed mask; null turns it off and
            // drops the options. An empty list gives a mask of 0, meaning no workdays.
            scaleOptions.WorkdaysOnly = e.NewValue != null;
            scaleOptions.WorkdaysOptions = scaleOptions.WorkdaysOnly ? new WorkdaysOptions() { Workdays = GetWeekdays(e.NewValue) } : null;
        }
        private static void OnWorkingTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Null leaves start and end both at zero, which falls into the start == end case below
            // and clears all work-time rules.
            TimeSpan start = TimeSpan.Zero, end = TimeSpan.Zero;
            if (e.NewValue != null)
            {
                var timeRange = (Tuple<TimeSpan, TimeSpan>)e.NewValue;
                start = timeRange.Item1;
                // Start is folded back by at most one day, so 1.08:00 becomes 08:00, but a start
                // of 2 days or more still throws. Negative starts and the end value are not
                // adjusted.
                if (start >= TimeSpan.FromDays(1.0))
                {
                    start = start - TimeSpan.FromDays(1.0);
                }
                if (start >= TimeSpan.FromDays(1.0))
                {
                    throw new ArgumentOutOfRangeException();
                }
                end = timeRange.Item2;
            }
            var scaleOptions = (ManualDateTimeScaleOptions)d;
            // Equal start and end mean there is no window. The rules are cleared on every change,
            // before the early return, so they never accumulate.
            scaleOptions.WorkTimeOnly = start != end;
            scaleOptions.WorkTimeRules.Clear();
            if (!scaleOptions.WorkTimeOnly)
            {
                return;
            }
            var rule = new WorkTimeRule()
            {
                Weekdays = WholeWeek
            };
            
            // When end is midnight, the rule gets a one-minute slot from 00:00 to 00:01 plus a
            // slot from start to 23:59:59; for example, 22:00 to 0:00 yields those two intervals.
            if (end == TimeSpan.Zero)
            {
                rule.WorkIntervals.Add(CreateTimeInterval(new TimeSpan(0, 0, 0), new TimeSpan(0, 1, 0)));
                rule.WorkIntervals.Add(CreateTimeInterval(start, TimeSpan.FromDays(1.0) - TimeSpan.FromSeconds(1.0)));
            }
            else if (start < end)
            {
                // A window inside one day, such as 08:00 to 17:00, gives a single interval.
                rule.WorkIntervals.Add(CreateTimeInterval(start, end));
            }
            else
            {
                // Start after end means the window crosses midnight; for example, 22:00 to 06:00
                // becomes 00:00 to 06:00 and 22:00 to 23:59:59.
                rule.WorkIntervals.Add(CreateTimeInterval(TimeSpan.Zero, end));
                rule.WorkIntervals.Add(CreateTimeInterval(start, TimeSpan.FromDays(1.0) - TimeSpan.FromSeconds(1.0)));
            }
            scaleOptions.WorkTimeRules.Add(rule);
        }

        /// <summary>
        /// Copies only the Hours, Minutes and Seconds components, so whole days and fractions of a
        /// second are dropped; an end of 1.02:00 is stored as hour 2.
        /// </summary>
        private static TimeInterval CreateTimeInterval(TimeSpan since, TimeSpan till)
        {
            return new TimeInterval()
            {
                StartSecond = since.Seconds,
                StartMinute = since.Minutes,
                StartHour = since.Hours,
                EndSecond = till.Seconds,
                EndMinute = till.Minutes,
                EndHour = till.Hours,
            };
        }

        private static Weekday GetWeekdays(object value)
        {
            var result = (Weekday)0; //Weekday has no default value
            if (value == null)
            {
                result = WholeWeek;
            }
            else
            {
                foreach (var d in (IEnumerable<DayOfWeek>)value)
                {
                    // OR-ing makes duplicate days harmless, and the dictionary covers all seven
                    // DayOfWeek values.
                    result |= WeekdaysDictionary[d];
                }
            }
            return result;
        }
    }
}
