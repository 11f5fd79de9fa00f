using System;
using CSM.Common;
using CSM.Common.Extensions;

namespace CSM.Application.Components
{
    /// <inheritdoc />
    /// <summary>
    /// <see cref="T:CSM.Application.Components.TimeIntervalSelectionViewModel" /> with custom edit logic
    /// </summary>
    public class DateIntervalSelectionViewModel : TimeIntervalSelectionViewModel
    {
        /// <inheritdoc />
        protected override void OnEdit(object sender, object args)
        {
            // Show dialog for filling parameters
            new DateIntervalSelectionEditDialogViewModel(this).ShowDialog(sender);
        }

        /// <inheritdoc />
        public override TimeInterval GetInterval()
        {
            switch (Mode)
            {
                case TimeIntervalSelectionMode.Exact:
                    // Return available interval
                    return ExactTimeInterval;
                case TimeIntervalSelectionMode.LastHours:
                {
                    // Last hours ends at the current UTC moment; 3 hours at 14:20 gives 11:20 to
                    // 14:20.
                    var now = DateTime.UtcNow;
                    // Returns time interval filled by subtract current time with required hours
                    return new TimeInterval(now - GetTimeUnitLength().Multiply(TimeUnitCount), now);
                }
                case TimeIntervalSelectionMode.LastDays:
                {
                    // Returns time interval filled by subtract current time without offset and with required days (+ subtract 1 because of shift from the beginning of the day)
                    var utcNow = DateTime.UtcNow;
                    // Last days starts at UTC midnight, counting today as day one; 3 days on the
                    // 10th at 14:20 gives the 8th 00:00 to the 10th 14:20. A count of zero starts
                    // at tomorrow's midnight.
                    return new TimeInterval(utcNow.Date - GetTimeUnitLength().Multiply(TimeUnitCount - 1), utcNow);
                }
                default:
                    // Any other mode is unsupported here.
                    throw new NotImplementedException();
            }
        }
    }
}
