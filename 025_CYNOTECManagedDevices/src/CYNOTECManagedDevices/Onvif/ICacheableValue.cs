/*
 * Read-only value paired with its absolute expiry time; T is covariant (out).
 */
using System;

namespace CYNOTECManagedDevices.Onvif
{
    public interface ICacheableValue<out T>
    {
        DateTimeOffset AbsoluteExpiration { get; }

        T Value { get; }
    }
}
