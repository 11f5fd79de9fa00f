/*
 * Two holders that pair a value with an absolute expiration time for caching, both implementing
 * ICacheableValue. The response variant also records how long the call took and any exception, and
 * converts implicitly to its value.
 */
using System;

namespace CYNOTECManagedDevices.Onvif
{
    internal class CacheableValue<T> : ICacheableValue<T>
    {
        public T Value { get; set; }
        public DateTimeOffset AbsoluteExpiration { get; set; }
    }

    internal class CacheableResponse<T> : ICacheableValue<T>
    {
        public TimeSpan Elapsed { get; set; }
        public Exception Exception { get; set; }
        /// <summary>
        /// Success means only that no exception was recorded. Value is not checked.
        /// </summary>
        public bool IsSuccess => Exception == null;
        public T Value { get; set; }
        public DateTimeOffset AbsoluteExpiration { get; set; }

        public static implicit operator T(CacheableResponse<T> response)
        {
            return response.Value;
        }
    }
}
