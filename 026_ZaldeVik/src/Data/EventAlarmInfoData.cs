/*
 * Maps one alarm entry of a device event: its rule, edge, times and the objects involved.
 * IsStarted and IsStopped compare the edge against the two status constants exactly and
 * case-sensitively, so a null or any other edge makes both false. Because of Required.AllowNull,
 * every mapped key must appear in the JSON, though its value may be null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZaldeVik.Data
{
    public class EventAlarmInfoData
    {
        /// <summary>
        /// These two edge values become the ":Rising" and ":Falling" suffixes of VCA rule IDs, and
        /// they are the only edges the event monitor turns into events.
        /// </summary>
        public static readonly string STATUS_STARTED = "Rising";
        public static readonly string STATUS_STOPPED = "Falling";

        [JsonProperty(PropertyName = "Name", Required = Required.AllowNull)]
        public string RuleName { get; set; }

        [JsonProperty(PropertyName = "Type", Required = Required.AllowNull)]
        public string RuleType { get; set; }

        [JsonProperty(PropertyName = "Edge", Required = Required.AllowNull)]
        public string EdgeEvent { get; set; }

        [JsonProperty(PropertyName = "UtcTime", Required = Required.AllowNull)]
        public string Time { get; set; }

        [JsonProperty(PropertyName = "OriginUtcTime", Required = Required.AllowNull)]
        public string OriginUtcTime { get; set; }

        [JsonProperty(PropertyName = "Object", Required = Required.AllowNull)]
        public List<EventObjectData> Objects { get; set; }

        public bool IsStarted()
        {
            return STATUS_STARTED == EdgeEvent;
        }

        public bool IsStopped()
        {
            return STATUS_STOPPED == EdgeEvent;
        }
    }
}
