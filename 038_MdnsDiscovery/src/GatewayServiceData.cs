/*
 * One service entry from a gateway's JSON service list, mapped by camelCase keys; the strings stay
 * empty rather than null when their key is absent.
 */
using Newtonsoft.Json;

namespace MdnsDiscovery
{
    public class GatewayServiceData
    {
        [JsonProperty("serviceId")]
        public int ServiceId { get; set; }

        [JsonProperty("serviceName")]
        public string ServiceName { get; set; } = string.Empty;

        [JsonProperty("host")]
        public string Host { get; set; } = string.Empty;

        [JsonProperty("port")]
        public int Port { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; } = string.Empty;
    }
}
