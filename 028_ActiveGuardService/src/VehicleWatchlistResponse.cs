using Newtonsoft.Json;

namespace ActiveGuard.Service
{
    /// <summary>
    /// Reply to VehicleWatchlistRequest.
    /// </summary>
    public class VehicleWatchlistResponse
    {
        [JsonProperty("status_body")]
        public StatusBody StatusBody { get; set; }

        [JsonProperty("result_body")]
        public VehicleWatchlistResultBody ResultBody { get; set; }
    }

    public class VehicleWatchlistResultBody
    {
        [JsonProperty("result_count")]
        public int ResultCount { get; set; }

        [JsonProperty("system_type")]
        public string SystemType { get; set; }

        [JsonProperty("matching_list")]
        public VehicleMatchingListData[] MatchingLists { get; set; }
    }

    public class VehicleMatchingListData
    {
        [JsonProperty("cameras")]
        public CameraData[] Cameras { get; set; }

        [JsonProperty("matching_list_id")]
        public string WatchlistID { get; set; }

        [JsonProperty("matching_list_name")]
        public string WatchlistName { get; set; }
    }
}
