using Newtonsoft.Json;

namespace ActiveGuard.Service
{
    /// <summary>
    /// Reply to OcrWatchlistRequest.
    /// </summary>
    public class OcrWatchlistResponse
    {
        [JsonProperty("status_body")]
        public StatusBody StatusBody { get; set; }

        [JsonProperty("result_body")]
        public OcrWatchlistResultBody ResultBody { get; set; }
    }

    /// <summary>
    /// ResultCount comes from the server and may differ from MatchingLists length.
    /// </summary>
    public class OcrWatchlistResultBody
    {
        /// <summary>
        /// Number of watching targets
        /// </summary>
        [JsonProperty("result_count")]
        public int ResultCount { get; set; }

        [JsonProperty("system_type")]
        public string SystemType { get; set; }

        [JsonProperty("matching_list")]
        public OcrMatchingListData[] MatchingLists { get; set; }
    }

    /// <summary>
    /// Same shape as the container and LPR entries; flags stay as raw strings.
    /// </summary>
    public class OcrMatchingListData
    {
        [JsonProperty("cameras")]
        public CameraData[] Cameras { get; set; }

        /// <summary>
        /// Record ID of Watchlist
        /// </summary>
        [JsonProperty("matching_list_id")]
        public string WatchlistID { get; set; }

        /// <summary>
        /// Watchlist name
        /// </summary>
        [JsonProperty("matching_list_name")]
        public string WatchlistName { get; set; }

        /// <summary>
        /// Delete: "1" exists, others: not exists
        /// </summary>
        [JsonProperty("delete_type")]
        public string DeleteType { get; set; }

        /// <summary>
        /// Remark
        /// </summary>
        [JsonProperty("remarks")]
        public string Remarks { get; set; }

        /// <summary>
        /// Matching: "0" AND "1", Not Matching: "2"
        /// </summary>
        [JsonProperty("matching_status")]
        public string MatchingStatus { get; set; }

        /// <summary>
        /// The type of Watchlist results
        /// "0": Matching True
        /// "1 ": Matching False
        /// "2 ": Unknown
        /// </summary>
        [JsonProperty("matching_type")]
        public string MatchingType { get; set; }

        /// <summary>
        /// The list that includes target groups
        /// Matching target group
        /// </summary>
        [JsonProperty("target_group_list")]
        public string[] TargetGroupList { get; set; }

        /// <summary>
        /// Matching rule: "0" - duplicate match, "1" - one shot
        /// </summary>
        [JsonProperty("matching_rule")]
        public string MatchingRule { get; set; }
    }
}
