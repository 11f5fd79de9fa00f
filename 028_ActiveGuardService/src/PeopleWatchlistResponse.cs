/*
 * JSON reply to a people watchlist query: a status block and a result body with a count, a system
 * type and the watchlist entries. Each entry describes a person by appearance, such as gender,
 * age, hair, garments and their colors, sunglasses, mask and beard. It also lists the cameras it
 * applies to, an expiry date, a thumbnail key and a similarity value. Every attribute is kept as a
 * string, so the codes are passed through unparsed.
 */
using Newtonsoft.Json;

namespace ActiveGuard.Service
{
    public class PeopleWatchlistResponse
    {
        [JsonProperty("status_body")]
        public StatusBody StatusBody { get; set; }

        [JsonProperty("result_body")]
        public PeopleWatchlistResultBody ResultBody { get; set; }
    }

    /// <summary>
    /// ResultCount is taken as sent; nothing here checks it against the length of MatchingLists.
    /// </summary>
    public class PeopleWatchlistResultBody
    {
        /// <summary>
        /// Number of watching targets
        /// </summary>
        [JsonProperty("result_count")]
        public int ResultCount { get; set; }

        [JsonProperty("system_type")]
        public string SystemType { get; set; }

        /// <summary>
        /// Null when the reply omits matching_list, because Newtonsoft leaves the array at its
        /// default.
        /// </summary>
        [JsonProperty("matching_list")]
        public PeopleMatchingListData[] MatchingLists { get; set; }
    }

    public class PeopleMatchingListData
    {
        /// <summary>
        /// The cameras this entry applies to. Each one carries only a camera id, and its srv_id is
        /// fixed locally.
        /// </summary>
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
        /// Kept as the raw string; no date parsing is done here.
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
        /// An opaque key string, stored exactly as sent.
        /// </summary>
        [JsonProperty("thumbnail_key")]
        public string ThumbnailKey { get; set; }

        [JsonProperty("gender")]
        public string Gender { get; set; }

        [JsonProperty("age")]
        public string Age { get; set; }

        /// <summary>
        /// The hair, garment and color fields are codes held as strings. The exclude_*_color_select
        /// fields sit beside their matching color settings.
        /// </summary>
        [JsonProperty("hair_style")]
        public string HairStyle { get; set; }

        [JsonProperty("hair_color")]
        public string HairColor { get; set; }

        [JsonProperty("exclude_hair_color_select")]
        public string ExcludeHairColorSelect { get; set; }

        [JsonProperty("upper_garment")]
        public string UpperGarment { get; set; }

        [JsonProperty("upper_color")]
        public string UpperColor { get; set; }

        [JsonProperty("exclude_upper_color_select")]
        public string ExcludeUpperColorSelect { get; set; }

        [JsonProperty("lower_garment")]
        public string LowerGarment { get; set; }

        [JsonProperty("exclude_lower_color_select")]
        public string ExcludeLowerColorSelect { get; set; }

        /// <summary>
        /// Presence of Sunglasses - "0": unwearing, "1": wearing
        /// </summary>
        [JsonProperty("sunglasses")]
        public string Sunglasses { get; set; }

        /// <summary>
        /// Presence of Mask - "0: unwearing, "1": wearing
        /// </summary>
        [JsonProperty("face_mask")]
        public string FaceMask { get; set; }

        /// <summary>
        /// Unlike sunglasses and mask, beard has no code set given here, so treat it as an opaque
        /// string.
        /// </summary>
        [JsonProperty("beard")]
        public string Beard { get; set; }

        /// <summary>
        /// Unused
        /// </summary>
        [JsonProperty("day_night")]
        public string DayNight { get; set; }

        /// <summary>
        /// Similarity
        /// </summary>
        [JsonProperty("similarity")]
        public string Similarity { get; set; }

        /// <summary>
        /// Remark
        /// </summary>
        [JsonProperty("remarks")]
        public string Remarks { get; set; }
    }
}
