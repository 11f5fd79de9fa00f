/*
 * Holds an optional port, a type string and an optional device-timestamp flag.
 */
using System;

namespace ZaldeVik
{
    public class ZaldeVikData
    {
        public int? Port { get; set; }
        public string Type { get; set; }
        public bool? UseDeviceTimestamp { get; set; }
    }
}
