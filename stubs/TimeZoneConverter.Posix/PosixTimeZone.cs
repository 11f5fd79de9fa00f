// Stand-in for the TimeZoneConverter.Posix package (not served by the registry): the one member
// 011_OnvifServer calls, PosixTimeZone.FromTimeZoneInfo, which writes a time zone's rules for one
// year as a POSIX TZ string (e.g. "<+01>-1<+02>,M3.5.0/2,M10.5.0/3"), as ONVIF's TimeZone.TZ wants.
using System;
using System.Globalization;
using System.Linq;

namespace TimeZoneConverter.Posix
{
    public static class PosixTimeZone
    {
        public static string FromTimeZoneInfo(TimeZoneInfo timeZone, int year)
        {
            var rule = timeZone.GetAdjustmentRules().FirstOrDefault(r => r.DateStart.Year <= year && r.DateEnd.Year >= year && r.DaylightDelta != TimeSpan.Zero);
            var standard = timeZone.BaseUtcOffset + (rule?.BaseUtcOffsetDelta ?? TimeSpan.Zero);
            if (standard == TimeSpan.Zero && rule == null)
                return "UTC0";
            var result = Name(standard) + Offset(standard);
            if (rule == null)
                return result;
            var daylight = standard + rule.DaylightDelta;
            result += Name(daylight);
            if (rule.DaylightDelta != TimeSpan.FromHours(1))
                result += Offset(daylight);
            return result + "," + Transition(rule.DaylightTransitionStart, year) + "," + Transition(rule.DaylightTransitionEnd, year);
        }

        // POSIX names an offset "<+hh[mm]>" and writes it with the opposite sign (east is negative).
        private static string Name(TimeSpan offset) =>
            "<" + (offset < TimeSpan.Zero ? "-" : "+") + offset.Duration().ToString(offset.Minutes != 0 ? "hhmm" : "hh", CultureInfo.InvariantCulture) + ">";

        private static string Offset(TimeSpan offset) =>
            (offset > TimeSpan.Zero ? "-" : "") + Time(offset.Duration());

        private static string Time(TimeSpan time) =>
            ((int)time.TotalHours).ToString(CultureInfo.InvariantCulture)
            + (time.Minutes != 0 || time.Seconds != 0 ? ":" + time.Minutes.ToString("00", CultureInfo.InvariantCulture) : "")
            + (time.Seconds != 0 ? ":" + time.Seconds.ToString("00", CultureInfo.InvariantCulture) : "");

        private static string Transition(TimeZoneInfo.TransitionTime transition, int year)
        {
            string date;
            if (transition.IsFixedDateRule)
            {
                // Jn counts days 1..365 and never counts 29 February.
                var day = new DateTime(year, transition.Month, transition.Day).DayOfYear;
                if (DateTime.IsLeapYear(year) && transition.Month > 2)
                    day--;
                date = "J" + day.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                date = string.Format(CultureInfo.InvariantCulture, "M{0}.{1}.{2}", transition.Month, transition.Week, (int)transition.DayOfWeek);
            }
            return date + "/" + Time(transition.TimeOfDay.TimeOfDay);
        }
    }
}
