/*
 * Holds a device's media service version and its video source configurations; the list starts
 * empty.
 */
using System;
using System.Collections.Generic;

namespace CYNOTECManagedDevices.Onvif
{
    internal class DeviceConfiguration
    {
        public Version MediaVersion { get; set; }
        public List<VideoSourceConfiguration> VideoSourceConfigurations { get; } = new List<VideoSourceConfiguration>();
    }
}
