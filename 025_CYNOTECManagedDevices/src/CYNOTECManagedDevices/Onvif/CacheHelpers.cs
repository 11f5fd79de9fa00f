using System;
using System.Collections.Generic;
using System.Runtime.Caching;
using Logging;

namespace CYNOTECManagedDevices.Onvif
{
    /// <summary>
    /// ObjectCache cannot hold null, so null values are stored as DBNull.Value and turned back into
    /// null when read. A null cache means nothing is cached.
    /// </summary>
    static class CacheHelpers
    {
        public static object Get(this ObjectCache cache, string key)
        {
            var value = cache?[key];
            if (value == null)
                return null;

            Logger.Default.LogTrace("Use cached " + key);
            return GetRealValue(value);
        }

        /// <summary>
        /// Gets the value related to the specified key from the cache or adds new.
        /// </summary>
        /// <typeparam name="T">The return type of the create callback.</typeparam>
        /// <param name="cache">The cache.</param>
        /// <param name="key">The key to retrieve the value for.</param>
        /// <param name="create">The callback to create the value when missing in the cache.</param>
        /// <param name="dependencies">The change monitor dependencies.</param>
        /// <returns>
        /// A value that is stored in the cache from an earlier call, or the value of the other values
        /// provider function that is the result of the create callback or the item that was added
        /// by another thread that occurred between checking and adding the item.
        /// </returns>
        public static T GetOrCreate<T>(this ObjectCache cache, string key, Func<ICacheableValue<T>> create, params string[] dependencies)
        {
            if (cache == null)
            {
                Logger.Default.LogTrace("No cache. " + key);
                return create().Value;
            }

            var value = cache[key];
            if (value != null)
            {
                Logger.Default.LogTrace("Use cached " + key);
                return (T)GetRealValue(value);
            }

            Logger.Default.LogTrace("Key not found " + key);
            var new_value = create();
            Logger.Default.LogTrace(string.Format("Item created {0}: HasValue:{1} AbsoluteExpiration:{2}", key, new_value.Value != null, new_value.AbsoluteExpiration));
            // AddOrGetExisting handles the race: if another thread stored the key first, its value
            // is returned and the new one is discarded.
            var existing_value = cache.AddOrGetExisting(key, GetCachableValue(new_value.Value), cache.GetPolicy(new_value.AbsoluteExpiration, dependencies));
            if (existing_value != null)
                Logger.Default.LogTrace("Another entry already in store " + key);
            return existing_value != null ? (T)GetRealValue(existing_value) : new_value.Value;
        }

        /// <summary>
        /// The dependency keys are fetched only after create runs, so the callback can decide them.
        /// Entries added here never expire and cannot be removed.
        /// </summary>
        public static object GetOrCreate(this ObjectCache cache, string key, Func<object> create, Func<ICollection<string>> getDependencies)
        {
            if (cache == null)
            {
                Logger.Default.LogTrace("No cache. " + key);
                return create();
            }

            var value = cache[key];
            if (value != null)
            {
                Logger.Default.LogTrace("Use cached " + key);
                return GetRealValue(value);
            }

            Logger.Default.LogTrace("Key not found " + key);
            var new_value = create();
            var dependencies = getDependencies();
            var policy = cache.GetPolicy(ObjectCache.InfiniteAbsoluteExpiration, dependencies);
            var existing_value = cache.AddOrGetExisting(key,
                GetCachableValue(new_value), policy);
            if (existing_value == null)
                return new_value;
            return GetRealValue(existing_value);
        }

        public static void Set(this ObjectCache cache, string key, object value, DateTimeOffset absoluteExpiration, params string[] dependencies)
        {
            if (cache == null)
                return;
            Logger.Default.LogTrace("Set " + key);
            cache.Set(key, GetCachableValue(value),
                cache.GetPolicy(absoluteExpiration, dependencies));
        }

        private static object GetCachableValue(object value)
        {
            return value ?? DBNull.Value;
        }

        private static CacheItemPolicy GetPolicy(this ObjectCache cache,
            DateTimeOffset absoluteExpiration,
            ICollection<string> dependencies)
        {
            // Entries with infinite expiration are marked NotRemovable, so memory pressure never
            // evicts them; only expiry or a dependency change removes them.
            var policy = new CacheItemPolicy
            {
                Priority =
                    absoluteExpiration == ObjectCache.InfiniteAbsoluteExpiration
                        ? CacheItemPriority.NotRemovable
                        : CacheItemPriority.Default,
                AbsoluteExpiration = absoluteExpiration
            };
            // A change to any of the listed keys removes this entry. An empty or null list adds no
            // monitor.
            if (dependencies != null && dependencies.Count != 0)
                policy.ChangeMonitors.Add(cache.CreateCacheEntryChangeMonitor(dependencies));
            return policy;
        }

        private static object GetRealValue(object value)
        {
            if (value == DBNull.Value)
                return null;
            return value;
        }
    }
}
