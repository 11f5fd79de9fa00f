/*
 * JSON reply listing cameras, nested as a status block, then a result body, then groups by system
 * type, then groups by service id that hold the camera records. All camera fields, including the
 * enabled flag, arrive as strings and are not parsed here.
 */
using Newtonsoft.Json;

namespace ActiveGuard.Service
{
    public class CamerasInfoResponse
    {
        [JsonProperty("status_body")]
        public StatusBody StatusBody { get; set; }

        [JsonProperty("result_body")]
        public CamerasResultBody ResultBody { get; set; }
    }

    public class CamerasResultBody
    {
        [JsonProperty("system_type_list")]
        public CamerasSystemType[] SystemTypeLists { get; set; }
    }

    /// <summary>
    /// One system type and the service-id groups listed under it.
    /// </summary>
    public class CamerasSystemType
    {
        [JsonProperty("system_type")]
        public string SystemType { get; set; }

        [JsonProperty("srv_id_list")]
        public CamerasSrvId[] SrvIdList { get; set; }
    }

    /// <summary>
    /// One service-id group and the cameras reported under it.
    /// </summary>
    public class CamerasSrvId
    {
        [JsonProperty("cameras")]
        public CameraInfo[] Cameras { get; set; }

        /// <summary>
        /// This property has no setter, so Newtonsoft does not store any srv_id found in the reply;
        /// readers always see "9999".
        /// </summary>
        [JsonProperty("srv_id")]
        public string SrvId { get; } = "9999";
    }

    /// <summary>
    /// The enabled flag stays a string, so callers must compare it with "0" or "1" themselves.
    /// </summary>
    public class CameraInfo
    {
        /// <summary>
        /// Camera ID
        /// </summary>
        [JsonProperty("camera_id")]
        public string CameraId { get; set; }

        /// <summary>
        /// Camera IP address
        /// </summary>
        [JsonProperty("camera_ip")]
        public string CameraIp { get; set; }

        /// <summary>
        /// Camera type name
        /// </summary>
        [JsonProperty("camera_model")]
        public string CameraModel { get; set; }

        /// <summary>
        /// Camera name
        /// </summary>
        [JsonProperty("camera_name")]
        public string CameraName { get; set; }

        /// <summary>
        /// Available AI functions
        /// </summary>
        [JsonProperty("ai_capability")]
        public string[] AvailableCapabilities { get; set; }
        
        /// <summary>
        /// Permitted ("0") / Prohibited ("1")
        /// </summary>
        [JsonProperty("is_enabled")]
        public string IsEnabled { get; set; }
    }
}
