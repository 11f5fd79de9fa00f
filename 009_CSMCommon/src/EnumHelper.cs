/*
 * Lists an enum's values in Enum.GetValues order, leaving out any given values. The single-value
 * overload wraps its argument in an array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CSM.Common
{
    public class EnumHelper
    {
        public static List<T> GetValues<T>(T[] excludeValues = null)
            where T : Enum
        {
            var values = (T[])Enum.GetValues(typeof(T));
            // A null exclusion array returns every value.
            return excludeValues == null
                ? values.ToList()
                : values.Where(x => !excludeValues.Contains(x)).ToList();
        }

        public static List<T> GetValues<T>(T excludeValue)
            where T : Enum
        {
            return GetValues(new[] { excludeValue });
        }
    }
}
