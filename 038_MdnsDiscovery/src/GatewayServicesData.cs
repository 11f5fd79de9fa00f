/*
 * Top-level JSON body that GetGatewayServices deserializes: the gateway's system and node identity
 * plus its service entries, with Services left empty rather than null if the key is missing.
 */
using Newtonsoft.Json;
using System;

namespace MdnsDiscovery
{
    public class GatewayServicesData
    {
        [JsonProperty("systemId")] 
        public Guid SystemId { get; set; }

        [JsonProperty("nodeId")]
        public int NodeId { get; set; }

        [JsonProperty("nodeName")]
        public string NodeName { get; set; } = string.Empty;

        [JsonProperty("services")]
        public GatewayServiceData[] Services { get; set; } = Array.Empty<GatewayServiceData>();
    }
}
