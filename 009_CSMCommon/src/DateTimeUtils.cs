/*
 * Date helpers that put a since/till interval in order and widen it to whole seconds, and that
 * list the week days starting from the current culture's first day.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;

namespace CSM.Common
{
    public static class DateTimeUtils
    {
        public static void CorrectInterval(ref DateTime since, ref DateTime till, bool alignMilliseconds = true)
        {
            if (since > till)
            {
                var temp = till;
                till = since;
                since = temp;
            }

            if (alignMilliseconds)
            {
                // Example: since 10:00:05.250 and till 10:00:07.100 become 10:00:05.000 and
                // 10:00:07.999; ticks below a millisecond are not touched.
                since -= TimeSpan.FromMilliseconds(since.Millisecond);
                till += (TimeSpan.FromMilliseconds(999) - TimeSpan.FromMilliseconds(till.Millisecond));
            }
        }

        public static void CorrectInterval<T>(T target, Expression<Func<T, DateTime>> sinceExp, Expression<Func<T, DateTime>> tillExp, bool alignMilliseconds = true)
        {
            // Both values are read before either is written back, so the swap works on the
            // original values.
            var since = ReflectionHelpers.GetExpressionValue(target, sinceExp);
            var till = ReflectionHelpers.GetExpressionValue(target, tillExp);
            CorrectInterval(ref since, ref till, alignMilliseconds);
            ReflectionHelpers.SetExpressionValue(target, sinceExp, since);
            ReflectionHelpers.SetExpressionValue(target, tillExp, till);
        }

        public static IEnumerable<DayOfWeek> GetWeek()
        {
            int first = (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            for (int i = 0; i < 7; ++i)
            {
                // Wraps modulo 7: a Monday start gives Monday through Saturday, then Sunday.
                DayOfWeek dow = (DayOfWeek)((first + i) % 7);
                yield return dow;
            }
        }
    }
}
