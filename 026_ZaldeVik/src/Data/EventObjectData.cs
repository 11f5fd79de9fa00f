/*
 * Maps one object referenced by an alarm; unlike metadata objects, its ID is a string.
 */
using Newtonsoft.Json;

namespace ZaldeVik.Data
{
    public class EventObjectData
    {
        [JsonProperty(PropertyName = "object_id", Required = Required.AllowNull)]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "kind", Required = Required.AllowNull)]
        public string Type { get; set; }
    }
}
