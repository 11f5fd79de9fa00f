using Newtonsoft.Json;

namespace ActiveGuard.Service
{
    /// <summary>
    /// Face watchlist request; unlike the other sections it carries search conditions, so
    /// SectionFace must be set or it serializes as null.
    /// </summary>
    public class FaceWatchlistRequest
    {
        [JsonProperty("section_face")]
        public FaceSectionInfo SectionFace { get; set; }

        [JsonProperty("srv_id")]
        public string SrvId { get; } = "9999";
    }

    public class FaceSectionInfo
    {
        /// <summary>
        /// Sent as given; null values are dropped only when Serializer.Serialize(T) without
        /// settings is used.
        /// </summary>
        [JsonProperty("search_type")]
        public string SearchType { get; set; }

        /// <summary>
        /// Each condition filters on one column; several conditions go in one array.
        /// </summary>
        [JsonProperty("cond")]
        public FaceSearchCondition[] Condition { get; set; }
    }

    public class FaceSearchCondition
    {
        /// <summary>
        /// Unused
        /// </summary>
        [JsonProperty("op")]
        public string Operation { get; set; }

        /// <summary>
        /// Search item name
        /// </summary>
        /// <example>
        /// "row_id", "person_category", "last_name", "first_name", "matching_list_id",
        /// "matching_status", "matching_type", "target_group_list", "matching_rule",
        /// "expire_date", "remarks", "delete_type", etc
        /// </example>
        [JsonProperty("column")]
        public string Column { get; set; }

        /// <summary>
        /// Comparison type ('eq', 'lt', 'gt', 'nt', 'ne', 'or', 'im')
        /// </summary>
        [JsonProperty("comp")]
        public string MatchingType { get; set; }

        /// <summary>
        /// Compared against Column using the operator in MatchingType; always sent as a string even
        /// for numeric columns.
        /// </summary>
        [JsonProperty("value")]
        public string Value { get; set; }

        /// <summary>
        /// Unused
        /// </summary>
        [JsonProperty("min")]
        public string Min { get; set; }

        /// <summary>
        /// Unused
        /// </summary>
        [JsonProperty("max")]
        public string Max { get; set; }
    }
}
