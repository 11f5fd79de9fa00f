/*
 * Wraps the list of objects that one metadata message reports.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZaldeVik.Data
{
    public class MetaData
    {
        [JsonProperty(PropertyName = "Object", Required = Required.AllowNull)]
        public List<MetaObjectData> Objects { get; set; }
    }
}
