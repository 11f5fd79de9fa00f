/*
 * Maps one rule entry from the device's VCA rule configuration JSON; its "type" value becomes the
 * event name in rule IDs.
 */
using Newtonsoft.Json;

namespace ZaldeVik.Data
{
    public class DeviceVcaRuleConfigData
    {
        [JsonProperty(PropertyName = "name", Required = Required.AllowNull)]
        public string RuleName { get; set; }

        [JsonProperty(PropertyName = "type", Required = Required.AllowNull)]
        public string EventName { get; set; }
    }
}
