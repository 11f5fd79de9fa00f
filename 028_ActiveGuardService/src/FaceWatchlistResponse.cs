using Newtonsoft.Json;

namespace ActiveGuard.Service
{
    /// <summary>
    /// Reply to FaceWatchlistRequest.
    /// </summary>
    public class FaceWatchlistResponse
    {
        [JsonProperty("status_body")]
        public StatusBody StatusBody { get; set; }

        [JsonProperty("result_body")]
        public FaceWatchlistResultBody ResultBody { get; set; }
    }

    /// <summary>
    /// ResultCount comes from the server and may differ from MatchingLists length.
    /// </summary>
    public class FaceWatchlistResultBody
    {
        [JsonProperty("result_count")]
        public int ResultCount { get; set; }

        [JsonProperty("system_type")]
        public string SystemType { get; set; }

        [JsonProperty("matching_list")]
        public FaceMatchingListData[] MatchingLists { get; set; }
    }

    /// <summary>
    /// Face entries differ from the other sections: no camera list, but images, personal fields and
    /// an expiry date.
    /// </summary>
    public class FaceMatchingListData
    {
        /// <summary>
        /// Record ID of Watchlist
        /// </summary>
        [JsonProperty("matching_list_id")]
        public string WatchlistID { get; set; }

        /// <summary>
        /// Kept as the raw string from the server; no date parsing is done here.
        /// </summary>
        [JsonProperty("expire_date")]
        public string ExpireDate { get; set; }

        /// <summary>
        /// Delete: "1" exists, others: not exists
        /// </summary>
        [JsonProperty("delete_type")]
        public string DeleteType { get; set; }

        /// <summary>
        /// Matching: "0" AND "1", Not Matching: "2"
        /// </summary>
        [JsonProperty("matching_status")]
        public string MatchingStatus { get; set; }

        /// <summary>
        /// Image list to be matching target
        /// </summary>
        [JsonProperty("image_id_list")]
        public ImageData[] ImageList { get; set; }

        /// <summary>
        /// Last Name
        /// </summary>
        [JsonProperty("last_name")]
        public string LastName { get; set; }

        /// <summary>
        /// First Name
        /// </summary>
        [JsonProperty("first_name")]
        public string FirstName { get; set; }

        /// <summary>
        /// Age
        /// </summary>
        [JsonProperty("age")]
        public string Age { get; set; }

        /// <summary>
        /// Gender - "0": male, "1": female
        /// </summary>
        [JsonProperty("gender")]
        public string Gender { get; set; }

        /// <summary>
        /// Remark
        /// </summary>
        [JsonProperty("remarks")]
        public string Remarks { get; set; }

        /// <summary>
        /// Similarity
        /// </summary>
        [JsonProperty("similarity")]
        public string Similarity { get; set; }

        /// <summary>
        /// Category - "1": White, "2": Black, "3": Gray
        /// </summary>
        [JsonProperty("category")]
        public string Category { get; set; }
    }

    /// <summary>
    /// References to a stored image; fetching the image itself needs a separate call.
    /// </summary>
    public class ImageData
    {
        [JsonProperty("image_id")]
        public string ImageId { get; set; }

        [JsonProperty("thumbnail_key")]
        public string ThumbnailKey { get; set; }
    }
}
