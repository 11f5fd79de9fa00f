/*
 * Display text for date-only interval selectors. Exact mode shows the local start and end dates
 * joined by a dash, LastDays with a count of 1 uses its own resource string, and other modes fill
 * the mode's format string with the count.
 */
using CSM.Application.Components.Properties;
using CSM.Common.Extensions;

namespace CSM.Application.Components
{ 
    /// <inheritdoc />
    /// <summary>
    /// <see cref="TimeIntervalSelectionView"/> with custom text display
    /// </summary>
    public class DateIntervalSelectionView : TimeIntervalSelectionView
    {
        /// <inheritdoc />
        protected override string OnTextCoerce()
        {
            switch (Mode)
            {
                case TimeIntervalSelectionMode.Exact:
                    return $"{TimeZone.ToLocal(ExactTimeInterval.FirstTime).ToShortDateString()} - " +
                           $"{TimeZone.ToLocal(ExactTimeInterval.LastTime).ToShortDateString()}";
                // The guarded case comes before default, and only a LastDays count of exactly 1
                // takes it; a count of 2 falls through to the format string.
                case TimeIntervalSelectionMode.LastDays when TimeUnitCount == 1:
                    return Properties.Resources.STR_DateIntervalSelectionView_ZeroDays;
                default:
                    return string.Format(ModeStringFormats[Mode], TimeUnitCount);
            }
        }
    }
}
