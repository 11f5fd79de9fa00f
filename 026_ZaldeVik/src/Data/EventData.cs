/*
 * Wraps the list of alarm entries that one device event carries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZaldeVik.Data
{
    public class EventData
    {
        [JsonProperty(PropertyName = "BehaviorAlarmInfo", Required = Required.AllowNull)]
        public List<EventAlarmInfoData> BehaviorAlarmInfo { get; set; }
    }
}
