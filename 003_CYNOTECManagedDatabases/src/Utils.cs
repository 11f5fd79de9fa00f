/*
 * Reads registry values with a fallback to a default, and splits sequences into fixed-size chunks.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace CYNOTECManagedDatabases;

internal static class Utils
{
    public static T ReadRegistryValue<T>(string keyName, string valueName, T defaultValue)
    {
        try
        {
            var value = Registry.GetValue(keyName, valueName, defaultValue);
            // A null result or a failed cast to T both give defaultValue.
            return value == null ? defaultValue : (T)value;
        }
        catch
        {
            return defaultValue;
        }
    }

    public static IEnumerable<IEnumerable<T>> Batch<T>(this IEnumerable<T> source, int size)
    {
        // For 5 items and size 2, this yields [a,b], [c,d], then [e]; each full chunk gets a fresh
        // array.
        var bucket = new T[size];
        var count = 0;
        foreach (var item in source)
        {
            bucket[count++] = item;
            if (count != size)
                continue;
            yield return bucket.Select(x => x);
            bucket = new T[size];
            count = 0;
        }

        if (count > 0)
            yield return bucket.Take(count);
    }
}
