/*
 * Small conversion and collection helpers. ONVIF int and float ranges become Range<T> values, with
 * null staying null, and the dictionary and list lookups return default instead of throwing on a
 * missing key or a bad index.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CYNOTECManagedDevices.Serialization.Data;
using Wcf.MessageContracts.Onvif;

namespace CYNOTECManagedDevices.Onvif;

static partial class Helpers
{
    public static Range<int> ToRange(this IntRange range)
    {
        return range is not null ? Range<int>.FromValues(range.Min, range.Max) : null;
    }
    public static Range<float> ToRangeF(this IntRange range)
    {
        return range is not null ? Range<float>.FromValues(range.Min, range.Max) : null;
    }

    public static Range<float> ToRangeF(this Wcf.MessageContracts.Onvif.FloatRange range)
    {
        return range != null
            ? Range<float>.FromValues(range.Min, range.Max)
            : null;
    }

    /// <summary>
    /// Returns the calling member's name, which the compiler fills in through CallerMemberName when
    /// the argument is omitted.
    /// </summary>
    public static string GetCallerName([CallerMemberName] string caller = null) => caller;

    public static TValue GetValueOrDefaultReadOnly<TKey, TValue>(
        this IReadOnlyDictionary<TKey, TValue> dictionary,
        TKey key)
    {
        return dictionary.TryGetValue(key, out var value)
            ? value
            : default;
    }

    public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
    {
        return dictionary.TryGetValue(key, out var value)
            ? value
            : default;
    }

    /// <summary>
    /// Behaves like Dictionary.TryAdd for any IDictionary: an existing key keeps its stored value,
    /// and the method returns false.
    /// </summary>
    public static bool TryAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
    {
        if (dictionary.ContainsKey(key))
        {
            return false;
        }
        dictionary.Add(key, value);
        return true;
    }

    /// <summary>
    /// Any negative index, or any index at or past Count, yields default(T); index 3 of a
    /// three-item list is one such case.
    /// </summary>
    public static T GetValueOrDefaultByIndex<T>(this IList<T> list, int index)
    {
        return index >= 0 && index <= (list.Count - 1)
            ? list[index]
            : default;
    }
}
