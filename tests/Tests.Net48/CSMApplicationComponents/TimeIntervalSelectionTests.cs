/*
 * Checks the time-interval selection view-models: the intervals their relative modes produce, and
 * how their saved settings are restored. It also covers the corrections made to out-of-range or
 * unknown saved values. Only plain view-model objects are built, so no UI runs.
 */
using System;
using CSM.Application.Components;
using CSM.Application.Components.DataContracts;
using CSM.Common;
using Xunit;

namespace Tests.Net48.CSMApplicationComponents
{
    /// <summary>
    /// The selection view-models; their edit dialogs' view-models override a method that returns a
    /// WPF FrameworkElement, so Mono (which has no WPF) cannot load them and they are not tested here.
    /// </summary>
    public class TimeIntervalSelectionTests
    {
        [Fact]
        public void Intervals_OfTheRelativeModes()
        {
            var hours = new TimeIntervalSelectionViewModel { Mode = TimeIntervalSelectionMode.LastHours, TimeUnitCount = 3 }.GetInterval();
            // LastHours with a count of 3 spans exactly three hours ending now, so only the length
            // is compared, not the ends that move with the clock.
            Assert.Equal(TimeSpan.FromHours(3), hours.Length);

            var days = new DateIntervalSelectionViewModel { Mode = TimeIntervalSelectionMode.LastDays, TimeUnitCount = 3 }.GetInterval();
            // LastDays counts today as one of the days: a count of 3 starts at midnight UTC two
            // days back, that is, today plus the two days before.
            Assert.Equal(DateTime.UtcNow.Date.AddDays(-2), days.FirstTime);
        }

        [Fact]
        public void PersistentData_RoundTrips_AndAnUnknownModeFallsBackToSevenDays()
        {
            var first = new DateTime(2024, 3, 1, 10, 0, 0);
            var exact = new TimeIntervalSelectionViewModel { Mode = TimeIntervalSelectionMode.Exact, ExactTimeInterval = new TimeInterval(first, first.AddHours(1)) };
            var restored = new TimeIntervalSelectionViewModel();
            // SetPersistentData reports true when the data contract was taken as it is, and the
            // exact interval survives the round trip through the contract.
            Assert.True(restored.SetPersistentData(exact.GetPersistentData()));
            Assert.Equal(exact.ExactTimeInterval, restored.ExactTimeInterval);

            var days = new TimeIntervalSelectionViewModel();
            // A count of 0 is accepted but raised to 1, the smallest count kept.
            Assert.True(days.SetPersistentData(new TimeIntervalSelectionDataContract { Mode = (int)TimeIntervalSelectionMode.LastDays, TimeUnitCount = 0 }));
            Assert.Equal(1, days.TimeUnitCount);

            var unknown = new TimeIntervalSelectionViewModel { Mode = TimeIntervalSelectionMode.LastHours };
            // Mode 42 names no TimeIntervalSelectionMode, so the call returns false and resets the
            // view-model to the last seven days, replacing the LastHours set before.
            Assert.False(unknown.SetPersistentData(new TimeIntervalSelectionDataContract { Mode = 42 }));
            Assert.Equal((TimeIntervalSelectionMode.LastDays, 7), (unknown.Mode, unknown.TimeUnitCount));
        }
    }
}
