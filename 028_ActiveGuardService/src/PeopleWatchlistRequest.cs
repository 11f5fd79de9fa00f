using Newtonsoft.Json;

namespace ActiveGuard.Service
{
    /// <summary>
    /// Both members are fixed; the empty section {} asks for the whole people watchlist.
    /// </summary>
    public class PeopleWatchlistRequest
    {
        [JsonProperty("section_people")]
        public PeopleSectionInfo SectionPeople { get; } = new PeopleSectionInfo();

        [JsonProperty("srv_id")]
        public string SrvId { get; } = "9999";
    }

    public class PeopleSectionInfo
    {
        // Section is empty to return all of watchlist by this section
    }
}
