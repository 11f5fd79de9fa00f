/*
 * Text block that shows how long ago Time was, as a lowercased localized phrase for just now,
 * minutes, hours or days. Update subtracts Time from the UTC clock, picks the first IntervalData
 * row whose Duration exceeds that span, and formats a count in that row's Unit. Update runs on
 * load, when Time changes and on each tick of a background dispatcher timer. Each run while the
 * control is in the visual tree re-arms the timer, so the text refreshes just after every minute
 * boundary. Unloading stops the timer, and a null Time clears the text and also stops it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Garvanex.Resources;

namespace ControlPanel.Common.Controls
{
    public class NotificationUpdateTimeTextBlock : TextBlock
    {
        public static readonly StyledProperty<DateTime?> TimeProperty =
            AvaloniaProperty.Register<NotificationUpdateTimeTextBlock, DateTime?>(nameof(Time));

        private readonly DispatcherTimer _updateTimer = new DispatcherTimer(DispatcherPriority.Background);

        /// <summary>
        /// Order matters: rows are checked from the shortest Duration up, and each row's Unit is
        /// the divisor for its count.
        /// </summary>
        private static readonly List<IntervalData> IntervalDataList = new List<IntervalData>
        {
            new IntervalData
            {
                Unit = TimeSpan.Zero,
                Duration = TimeSpan.FromMinutes(1),
                TextFormat = Garvanex.Resources.Resources.NotificationUpdateTimeTextBlock_UpdatedJustNow
            },
            new IntervalData
            {
                Unit = TimeSpan.FromMinutes(1),
                Duration = TimeSpan.FromHours(1),
                TextFormat = Garvanex.Resources.Resources.NotificationUpdateTimeTextBlock_UpdatedMinutesAgo
            },
            new IntervalData
            {
                Unit = TimeSpan.FromHours(1),
                Duration = TimeSpan.FromDays(1),
                TextFormat = Garvanex.Resources.Resources.NotificationUpdateTimeTextBlock_UpdatedHoursAgo
            },
            new IntervalData
            {
                Unit = TimeSpan.FromDays(1),
                Duration = TimeSpan.MaxValue,
                TextFormat = Garvanex.Resources.Resources.NotificationUpdateTimeTextBlock_UpdatedDaysAgo
            },
        };

        public NotificationUpdateTimeTextBlock()
        {
            // Only an initial value; RestartTimer replaces it on every Update that runs while
            // attached.
            _updateTimer.Interval = TimeSpan.FromMinutes(1);
            _updateTimer.Tick += OnUpdateTimerTick;

            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        private void OnLoaded(object? sender, RoutedEventArgs e)
        {
            Update();
        }

        private void OnUnloaded(object? sender, RoutedEventArgs e)
        {
            _updateTimer.Stop();
        }

        private void OnUpdateTimerTick(object? sender, EventArgs e)
        {
            Update();
        }

        public DateTime? Time
        {
            get => GetValue(TimeProperty);
            set => SetValue(TimeProperty, value);
        }

        protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
        {
            base.OnPropertyChanged(change);

            if (change.Property == TimeProperty)
            {
                Update();
            }
        }

        private void RestartTimer()
        {
            _updateTimer.Stop();
            // Waits until one second past the next minute boundary: at 12 seconds past the minute
            // the interval is 49 s. Second runs from 0 to 59, so the interval is always 2 to 61 s.
            _updateTimer.Interval = TimeSpan.FromSeconds(61 - DateTime.UtcNow.Second);
            _updateTimer.Start();
        }

        private void Update()
        {
            if (!Time.HasValue)
            {
                Text = string.Empty;
                _updateTimer.Stop();
                return;
            }

            // Time is subtracted from UTC now, so it is treated as a UTC value; a Time in the
            // future gives a negative span, which matches the first row.
            var elapsed = DateTime.UtcNow - Time.Value;

            // Example: 90 minutes fails the 1-minute and 1-hour rows and matches the 1-day row.
            // Last is the fallback for a span not below TimeSpan.MaxValue.
            var data = IntervalDataList.FirstOrDefault(x => elapsed < x.Duration) ?? IntervalDataList.Last();

            Text = data.Format(elapsed).ToLowerInvariant();

            // Before attach, for example when Time is set from markup, only the text is set;
            // OnLoaded then runs Update again and starts the timer.
            if (this.IsAttachedToVisualTree())
            {
                RestartTimer();
            }
        }

        private class IntervalData
        {
            public TimeSpan Unit { get; set; }
            public TimeSpan Duration { get; set; }
            public string TextFormat { get; set; } = "";

            public string Format(TimeSpan elapsed)
            {
                // A zero Unit prints 0 and avoids a division by zero. Otherwise the division is
                // integral: 90 minutes over a 1-hour Unit gives 1.
                var value = Unit == TimeSpan.Zero ? 0 : elapsed.Ticks / Unit.Ticks;
                return string.Format(TextFormat, value);
            }
        }
    }
}
