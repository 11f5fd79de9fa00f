/*
 * A JSON camera reference whose srv_id is get-only and fixed at "9999".
 */
using Newtonsoft.Json;

namespace ActiveGuard.Service
{
    /// <summary>
    /// The element names are set explicitly, so renaming a property does not change the XML.
    /// </summary>
    public class CameraData
    {
        [JsonProperty("camera_id")]
        public string CameraId { get; set; }

        [JsonProperty("srv_id")]
        public string SrvId { get; } = "9999";
    }
}
