/*
 * Builds the display text for a time-interval selector: in exact mode the local start and end
 * date-times sit on two lines, and every other mode fills that mode's format string with
 * TimeUnitCount.
 */
using System;
using CSM.Common.Extensions;

namespace CSM.Application.Components
{
    /// <inheritdoc />
    /// <summary>
    /// <see cref="T:CSM.Application.Components.TimeIntervalSelectionView" /> with custom text display
    /// </summary>
    public class CompactTimeIntervalSelectionView : TimeIntervalSelectionView
    {
        /// <inheritdoc />
        protected override string OnTextCoerce()
        {
            switch (Mode)
            {
                case TimeIntervalSelectionMode.Exact:
                    // Both ends go through TimeZone.ToLocal before formatting, so the text shows
                    // local time rather than the stored value.
                    return $"{TimeZone.ToLocal(ExactTimeInterval.FirstTime).ToShortDateTimeString()}{Environment.NewLine}" +
                           $"{TimeZone.ToLocal(ExactTimeInterval.LastTime).ToShortDateTimeString()}";
                default:
                    return string.Format(ModeStringFormats[Mode], TimeUnitCount);
            }
        }
    }
}
