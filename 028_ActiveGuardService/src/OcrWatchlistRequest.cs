using Newtonsoft.Json;

namespace ActiveGuard.Service
{
    /// <summary>
    /// The JSON section key differs from the property name; the server expects "section_genesis".
    /// </summary>
    public class OcrWatchlistRequest
    {
        [JsonProperty("section_genesis")]
        public OcrSectionInfo SectionOcr { get; } = new OcrSectionInfo();

        [JsonProperty("srv_id")]
        public string SrvId { get; } = "9999";
    }

    public class OcrSectionInfo
    {
        // Section is empty to return all of watchlist by this section
    }
}
