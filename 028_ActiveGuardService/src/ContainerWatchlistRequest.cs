using Newtonsoft.Json;

namespace ActiveGuard.Service
{
    /// <summary>
    /// Request body for the container watchlist; both members are fixed, so every instance
    /// serializes identically.
    /// </summary>
    public class ContainerWatchlistRequest
    {
        /// <summary>
        /// The empty section object serializes as {}, which asks for the whole watchlist.
        /// </summary>
        [JsonProperty("section_container")]
        public ContainerSectionInfo SectionContainer { get; } = new ContainerSectionInfo();

        [JsonProperty("srv_id")]
        public string SrvId { get; } = "9999";
    }

    public class ContainerSectionInfo
    {
        // Section is empty to return all of watchlist by this section
    }
}
