/*
 * The JSON status block shared by the responses: a success flag and a list of details, each with a
 * code and a message as strings.
 */
using Newtonsoft.Json;

namespace ActiveGuard.Service
{
    public class StatusBody
    {
        [JsonProperty("status")]
        public bool Status { get; set; }

        [JsonProperty("details")]
        public StatusDetail[] Details { get; set; }
    }

    public class StatusDetail
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("srv_id")]
        public string SrvId { get; } = "9999"; // The service ID. Not required to handle
    }
}
