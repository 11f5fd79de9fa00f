/*
 * Dictionary helpers that look a key up once with TryGetValue: one fills a missing entry from a
 * factory and returns it, the other returns default for a missing key.
 */
using System;
using System.Collections.Generic;

namespace Managed.Common.Extensions
{
    public static class DictionaryExtensions
    {
        #region Static methods

        public static TValue GetOrCreate<TKey,TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> create)
        {
            if (dictionary.TryGetValue(key, out TValue value))
                return value;

            value = create();

            dictionary[key] = value;

            return value;
        }

        public static TValue GetValueOrDefault<TKey,TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            // A missing key and a stored default value both give default(TValue), so callers
            // cannot tell them apart.
            if (!dictionary.TryGetValue(key, out TValue value))
                return default;

            return value;
        }

        #endregion
    }
}
