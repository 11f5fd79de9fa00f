/*
 * Maps one outline point of a metadata object as integer x and y coordinates.
 */
using Newtonsoft.Json;

namespace ZaldeVik.Data
{
    public class MetaPos2dData
    {
        [JsonProperty(PropertyName = "x", Required = Required.AllowNull)]
        public int x { get; set; }

        [JsonProperty(PropertyName = "y", Required = Required.AllowNull)]
        public int y { get; set; }
    }
}
