using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace CSM.Common.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>The value of key, or null when the dictionary has none.</summary>
        public static TValue TryGetOrNull<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
            where TValue : class
        {
            return dictionary.TryGetValue(key, out var value) ? value : null;
        }

        /// <summary>The value of key; a new TValue is added first when the dictionary has none.</summary>
        public static TValue GetOrCreate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
            where TValue : new()
        {
            if (!dictionary.TryGetValue(key, out var value))
            {
                value = new TValue();
                dictionary.Add(key, value);
            }

            return value;
        }

        public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
        {
            return dictionary.TryGetValue(key, out var value) ? value : defaultValue;
        }

        /// <summary>The reverse lookup: values become keys. Of equal values, the last pair wins.</summary>
        public static Dictionary<TValue, TKey> SwapKeyValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary)
        {
            var result = new Dictionary<TValue, TKey>();
            foreach (var pair in dictionary)
                result[pair.Value] = pair.Key;
            return result;
        }
    }

    public static class ListExtensions
    {
        public static int BinarySearch<T>(this IList<T> list, T item, IComparer<T> comparer)
        {
            return BinarySearch(list, item, comparer, list.Count - 1);
        }

        /// <summary>
        /// Searches the sorted items 0..lastIndex. Returns the index of an equal item, or the
        /// complement of the index where item would be inserted.
        /// </summary>
        public static int BinarySearch<T>(this IList<T> list, T item, IComparer<T> comparer, int lastIndex)
        {
            var low = 0;
            var high = lastIndex;
            while (low <= high)
            {
                var middle = low + (high - low) / 2;
                var result = comparer.Compare(list[middle], item);
                if (result == 0)
                    return middle;
                if (result < 0)
                    low = middle + 1;
                else
                    high = middle - 1;
            }

            return ~low;
        }
    }

    public static class CollectionExtensions
    {
        /// <summary>Removes each of the items from the collection.</summary>
        public static void RemoveRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
                collection.Remove(item);
        }
    }

    public static class BrushExtensions
    {
        /// <summary>
        /// The colour of the gradient at offset (0 to 1): interpolated between the two stops around
        /// it, or the nearest stop's colour outside them.
        /// </summary>
        public static System.Windows.Media.Color GetRelativeColor(this System.Windows.Media.GradientBrush brush, double offset)
        {
            var stops = brush.GradientStops.OrderBy(s => s.Offset).ToList();
            if (stops.Count == 0)
                return System.Windows.Media.Colors.Transparent;
            if (offset <= stops[0].Offset)
                return stops[0].Color;

            for (var i = 1; i < stops.Count; ++i)
            {
                if (offset > stops[i].Offset)
                    continue;

                var before = stops[i - 1];
                var after = stops[i];
                var range = after.Offset - before.Offset;
                var t = range <= 0 ? 1.0 : (offset - before.Offset) / range;
                byte Mix(byte a, byte b) => (byte)Math.Round(a + (b - a) * t);
                return System.Windows.Media.Color.FromArgb(Mix(before.Color.A, after.Color.A), Mix(before.Color.R, after.Color.R),
                                                           Mix(before.Color.G, after.Color.G), Mix(before.Color.B, after.Color.B));
            }

            return stops[stops.Count - 1].Color;
        }
    }

    public static class ObjectExtensions
    {
        /// <summary>False for null, else the value converted to bool.</summary>
        public static bool ToBoolean(this object value)
        {
            return value != null && Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }

        public static string ElementsToString<T>(this IEnumerable<T> elements)
        {
            return string.Join(", ", elements);
        }
    }

    public static class EnumExtensions
    {
        /// <summary>The [Display] name of the value, or its name when it has none.</summary>
        public static string GetDisplayName(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var display = field?.GetCustomAttribute<DisplayAttribute>();
            return display?.GetName() ?? value.ToString();
        }

        public static TAttribute GetAttribute<TAttribute>(this Enum value) where TAttribute : Attribute
        {
            return value.GetType().GetField(value.ToString())?.GetCustomAttribute<TAttribute>();
        }

        /// <summary>The enum value of the number when the enum defines it; else false and defaultValue.</summary>
        public static bool TryCast<TEnum>(this int value, out TEnum result, TEnum defaultValue) where TEnum : struct, Enum
        {
            if (Enum.IsDefined(typeof(TEnum), value))
            {
                result = (TEnum)Enum.ToObject(typeof(TEnum), value);
                return true;
            }

            result = defaultValue;
            return false;
        }

        public static string GetDayName(this DayOfWeek day)
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(day);
        }
    }

    public static class DateTimeExtensions
    {
        public static string ToShortDateTimeString(this DateTime time)
        {
            return time.ToShortDateString() + " " + time.ToShortTimeString();
        }

        public static TimeSpan Divide(this TimeSpan time, double divisor)
        {
            return TimeSpan.FromTicks((long)(time.Ticks / divisor));
        }

        public static DateTime Min(this DateTime time, DateTime other)
        {
            return other < time ? other : time;
        }

        /// <summary>Midnight of the first day (in the current culture) of the week that holds time.</summary>
        public static DateTime StartOfWeek(this DateTime time)
        {
            var days = (int)time.DayOfWeek - (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            if (days < 0)
                days += 7;
            return time.Date.AddDays(-days);
        }

        public static TimeSpan Multiply(this TimeSpan time, double factor)
        {
            return TimeSpan.FromTicks((long)(time.Ticks * factor));
        }

        public static double Divide(this TimeSpan time, TimeSpan divisor)
        {
            return (double)time.Ticks / divisor.Ticks;
        }
    }
}
