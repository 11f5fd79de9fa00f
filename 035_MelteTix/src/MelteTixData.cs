/*
 * Carries the optional plugin settings: TCP port, monitor type and device-timestamp flag.
 */
namespace MelteTix
{
    public class MelteTixData
    {
        public int? Port { get; set; }
        public string Type { get; set; }
        public bool? UseDeviceTimestamp { get; set; }
    }
}
