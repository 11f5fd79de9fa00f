/*
 * Looks up a dictionary value or adds one when it is missing, and applies a function to a value
 * inline.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace CYNOTECManagedDevices.Onvif
{
    internal static class ObjectExtensions
    {
        public static TResult Get<T, TResult>(this T source, Func<T, TResult> function)
        {
            return function(source);
        }

        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            // An existing value wins and the passed value is dropped; the lookup and the Add are
            // separate steps, so a shared plain dictionary needs outside locking.
            if (dictionary.TryGetValue(key, out TValue existing))
                return existing;
            dictionary.Add(key, value);
            return value;
        }

        public static TValue GetOrCreate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> valueFactory)
        {
            if (dictionary.TryGetValue(key, out TValue value))
                return value;
            TValue valueToAdd = valueFactory(key);
            dictionary.Add(key, valueToAdd);
            return valueToAdd;
        }

        public static TValue TryGetOrAdd<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> valueFunc)
        {
            // Looking up first skips GetOrAdd when the key exists; under contention GetOrAdd may
            // still run the factory more than once but stores one value.
            return dictionary.TryGetValue(key, out TValue value) ? value : dictionary.GetOrAdd(key, valueFunc);
        }
    }
}
