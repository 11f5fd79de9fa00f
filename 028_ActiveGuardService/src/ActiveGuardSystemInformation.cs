/*
 * JSON shapes for a system information reply: a status block plus a result block with a software
 * version string and per-section lists of image search item names and alarm type names.
 */
using Newtonsoft.Json;

namespace ActiveGuard.Service
{
    public class ActiveGuardSystemInformation
    {
        [JsonProperty("status_body")]
        public StatusBody StatusBody { get; set; }

        [JsonProperty("result_body")]
        public ActiveGuardResultBody ResultBody { get; set; }
    }

    public class ActiveGuardResultBody
    {
        /// <summary>
        /// The version comes from the multi_ai_soft_version key, so the C# name differs from the
        /// wire name.
        /// </summary>
        [JsonProperty("multi_ai_soft_version")]
        public string Version { get; set; }

        /// <summary>
        /// Null when the reply omits the list, because Newtonsoft leaves arrays it does not find at
        /// their default.
        /// </summary>
        [JsonProperty("bestshot_type_list")]
        public ActiveGuardImageSearchImageType[] ImageTypesList { get; set; }

        [JsonProperty("alarm_type_list")]
        public ActiveGuardAlarmType[] AlarmTypesList { get; set; }
    }

    public class ActiveGuardImageSearchImageType
    {
        [JsonProperty("section")]
        public string Section { get; set; }

        [JsonProperty("server_type")]
        public string ServerType { get; set; }
        
        [JsonProperty("search_item")]
        public string[] SearchItems { get; set; }
    }

    public class ActiveGuardAlarmType
    {
        [JsonProperty("section")]
        public string Section { get; set; }

        [JsonProperty("alarm_type")]
        public string[] AlarmTypes { get; set; }
    }
}
