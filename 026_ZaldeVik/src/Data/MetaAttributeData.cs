/*
 * Maps the descriptive attributes of a detected object. The event monitor joins age, gender,
 * accessories and upper and lower colors into a person's attribute text, and kind and colors into
 * a vehicle's. Any list may be null, and null or empty entries are skipped when the text is
 * joined.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZaldeVik.Data
{
    public class MetaAttributeData
    {
        [JsonProperty(PropertyName = "accessory", Required = Required.AllowNull)]
        public List<string> Accessories { get; set; }

        [JsonProperty(PropertyName = "age", Required = Required.AllowNull)]
        public string Age { get; set; }

        [JsonProperty(PropertyName = "gender", Required = Required.AllowNull)]
        public string Gender { get; set; }

        [JsonProperty(PropertyName = "up_color", Required = Required.AllowNull)]
        public List<string> UpperColor { get; set; }

        [JsonProperty(PropertyName = "low_color", Required = Required.AllowNull)]
        public List<string> LowerColor { get; set; }

        [JsonProperty(PropertyName = "color", Required = Required.AllowNull)]
        public List<string> Color { get; set; }

        [JsonProperty(PropertyName = "kind", Required = Required.AllowNull)]
        public string Type { get; set; }
    }
}
