/*
 * Maps the envelope of each web socket message: a tag, a version, and untyped data and frame
 * payloads. The tag alone selects event or metadata handling. Every mapped key must be present,
 * even if null, or deserialization throws.
 */
using Newtonsoft.Json;

namespace ZaldeVik.Data
{
    public class WebSocketMessageData
    {
        [JsonProperty(PropertyName = "tag", Required = Required.AllowNull)]
        public string Tag { get; set; }

        [JsonProperty(PropertyName = "ver", Required = Required.AllowNull)]
        public string Ver { get; set; }

        [JsonProperty(PropertyName = "data", Required = Required.AllowNull)]
        public object Data { get; set; }

        [JsonProperty(PropertyName = "frame", Required = Required.AllowNull)]
        public object Frame { get; set; }

        public bool IsEvent()
        {
            return "Event" == Tag;
        }

        public bool IsMetaData()
        {
            return "MetaData" == Tag;
        }

        public bool IsHeartBeat()
        {
            // A heartbeat needs a null tag and exactly the string data "this is heartbeat", so no
            // tagged message ever counts as a heartbeat.
            return null == Tag
                && Data != null
                && Data is string
                && "this is heartbeat" == (string)Data;
        }
    }
}
