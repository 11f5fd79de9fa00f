/*
 * Pairs an RTSP stream URI with its RTSP stream type.
 */
using CYNOTECManagedDevices.Serialization.Data;

namespace CYNOTECManagedDevices.Onvif
{
    internal class RtspConfig
    {
        public RtspStreamType RtspStreamType { get; set; }
        public string StreamUri { get; set; }
    }
}
