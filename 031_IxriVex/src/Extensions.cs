/*
 * Extension helpers for DateTime kinds, list chunking and dictionary lookups. Assume tags only
 * Unspecified values. AsUtc builds on Assume, so an unspecified time is taken as already UTC, not
 * local. CheckKind and CheckUtc throw when a value carries a different kind.
 */
using System;
using System.Collections.Generic;

namespace IxriVex
{
    public static class Extensions
    {
        #region Public Methods

        public static DateTime Assume(this DateTime value, DateTimeKind kind)
        {
            return value.Kind != DateTimeKind.Unspecified ? value : value.Specify(kind);
        }

        public static DateTime AsUtc(this DateTime value)
        {
            // Without Assume, ToUniversalTime would treat an Unspecified value as local time and
            // shift it. Tagging it Utc first leaves it unchanged, while Local values are still
            // converted.
            return value.Assume(DateTimeKind.Utc).ToUniversalTime();
        }

        /// <summary>
        /// Example: 10 items with size 4 yield lists of 4, 4 and 2 items, and an empty list yields
        /// nothing. Size must be positive for the loop to advance.
        /// </summary>
        public static IEnumerable<List<T>> Split<T>(this List<T> source, int size)
        {
            for (int index = 0; index < source.Count; index += size)
            {
                int count = Math.Min(size, source.Count - index);
                yield return source.GetRange(index, count);
            }
        }

        /// <summary>
        /// Steps like Split but yields (Index, Count) pairs instead of copies. For example, 10
        /// items with size 4 give (0,4), (4,4) and (8,2).
        /// </summary>
        public static IEnumerable<(int Index, int Count)> Slice<T>(this List<T> source, int size)
        {
            for (int index = 0; index < source.Count; index += size)
            {
                int count = Math.Min(size, source.Count - index);
                yield return (index, count);
            }
        }

        public static void CheckKind(this DateTime value, DateTimeKind kind)
        {
            if (value.Kind != kind)
            {
                throw new InvalidOperationException($"DateTime Kind is not {kind}");
            }
        }

        public static void CheckUtc(this DateTime value)
        {
            CheckKind(value, DateTimeKind.Utc);
        }

        /// <summary>
        /// Calls create only on a miss and stores the result, so later calls with the same key
        /// return that stored value without calling create again.
        /// </summary>
        public static TValue GetOrCreate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> create)
        {
            if (dictionary.TryGetValue(key, out TValue value))
            {
                return value;
            }
            value = create();
            dictionary[key] = value;
            return value;
        }

        /// <summary>
        /// Returns default(TValue) on a miss, for example null for reference types or 0 for int,
        /// without adding the key.
        /// </summary>
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary.TryGetValue(key, out var value) ? value : default(TValue);
        }

        public static DateTime Specify(this DateTime value, DateTimeKind kind)
        {
            return DateTime.SpecifyKind(value, kind);
        }

        #endregion Public Methods
    }
}
