/*
 * A Button whose Text property summarizes a time interval selection, built from its Mode,
 * ExactTimeInterval, TimeUnitCount and TimeZone dependency properties. A change to any of the
 * first three coerces Text again, and the coerce callback replaces Text with a freshly formatted
 * string.
 */
using Clt;
using CSM.Application.Components.Properties;
using CSM.Common;
using CSM.Common.Extensions;
using CSM.Controls.Behaviors;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace CSM.Application.Components
{
    public class TimeIntervalSelectionView: Button
    {
        public ITimeZone TimeZone
        {
            get => (ITimeZone)GetValue(TimeZoneProperty);
            set => SetValue(TimeZoneProperty, value);
        }

        public TimeIntervalSelectionMode Mode
        {
            get => (TimeIntervalSelectionMode)GetValue(ModeProperty);
            set => SetValue(ModeProperty, value);
        }

        public TimeInterval ExactTimeInterval
        {
            get => (TimeInterval)GetValue(ExactTimeIntervalProperty);
            set => SetValue(ExactTimeIntervalProperty, value);
        }

        public int TimeUnitCount
        {
            get => (int)GetValue(TimeUnitCountProperty);
            set => SetValue(TimeUnitCountProperty, value);
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        static TimeIntervalSelectionView()
        {
            // TimeZone shares DateTimePresentation's property through AddOwner and has no change
            // callback here. Changing only the time zone therefore does not recompute Text.
            TimeZoneProperty = CSM.Controls.Behaviors.DateTimePresentation.TimeZoneProperty.AddOwner(typeof(TimeIntervalSelectionView));

            // Mode, ExactTimeInterval and TimeUnitCount all use OnDataChanged, which forces Text
            // to be coerced again.
            ModeProperty = DependencyProperty.Register("Mode", typeof(TimeIntervalSelectionMode), typeof(TimeIntervalSelectionView), new FrameworkPropertyMetadata(OnDataChanged));

            ExactTimeIntervalProperty = DependencyProperty.Register("ExactTimeInterval", typeof(TimeInterval), typeof(TimeIntervalSelectionView), new FrameworkPropertyMetadata(OnDataChanged));

            TimeUnitCountProperty = DependencyProperty.Register("TimeUnitCount", typeof(int), typeof(TimeIntervalSelectionView), new FrameworkPropertyMetadata(OnDataChanged));

            // The coerce callback ignores the base value, so any Text set directly is replaced by
            // the computed string. Until the first coercion, Text keeps its empty default.
            TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TimeIntervalSelectionView),
                new FrameworkPropertyMetadata(string.Empty, null, OnTextCoerce)
                );

            // These are the format strings for the relative modes. A Mode that is missing here
            // makes the dictionary indexer throw KeyNotFoundException when Text is computed.
            ModeStringFormats = new Dictionary<TimeIntervalSelectionMode, string>()
            {
                { TimeIntervalSelectionMode.LastHours, Properties.Resources.STR_TimeIntervalSelectionView_LastHours },
                { TimeIntervalSelectionMode.LastDays, Properties.Resources.STR_TimeIntervalSelectionView_LastDays },
            };

            // This makes the control look up a default style keyed by this type instead of by
            // Button.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimeIntervalSelectionView), new FrameworkPropertyMetadata(typeof(TimeIntervalSelectionView)));
        }

        public static readonly DependencyProperty TimeZoneProperty;

        public static readonly DependencyProperty ModeProperty;
        public static readonly DependencyProperty ExactTimeIntervalProperty;
        public static readonly DependencyProperty TimeUnitCountProperty;

        public static readonly DependencyProperty TextProperty;

        protected static readonly Dictionary<TimeIntervalSelectionMode, string> ModeStringFormats;

        private static void OnDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(TextProperty);
        }


        /// <summary>
        /// This is virtual so derived views can supply their own text. In exact mode both ends are
        /// converted with TimeZone.ToLocal and joined with " - ", so TimeZone must be non-null
        /// there. Other modes pass TimeUnitCount as the argument to their format string.
        /// </summary>
        protected virtual string OnTextCoerce()
        {
            switch (this.Mode)
            {
                case TimeIntervalSelectionMode.Exact:
                    return $"{this.TimeZone.ToLocal(this.ExactTimeInterval.FirstTime).ToShortDateTimeString()} - {this.TimeZone.ToLocal(this.ExactTimeInterval.LastTime).ToShortDateTimeString()}";

                default:
                    return string.Format(ModeStringFormats[this.Mode], this.TimeUnitCount);
            }
        }

        /// <summary>
        /// The static coerce callback forwards to the instance method so the text can be
        /// overridden.
        /// </summary>
        private static object OnTextCoerce(DependencyObject d, object baseValue)
        {
            return ((TimeIntervalSelectionView)d).OnTextCoerce();
        }
    }
}
