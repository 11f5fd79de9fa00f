using Newtonsoft.Json;

namespace ActiveGuard.Service
{
    /// <summary>
    /// Both members are fixed; the empty section {} asks for the whole LPR watchlist.
    /// </summary>
    public class LprWatchlistRequest
    {
        [JsonProperty("section_lpr")]
        public LprSectionInfo SectionLpr { get; } = new LprSectionInfo();

        [JsonProperty("srv_id")]
        public string SrvId { get; } = "9999";
    }

    public class LprSectionInfo
    {
        // Section is empty to return all of watchlist by this section
    }
}
