using Newtonsoft.Json;

namespace ActiveGuard.Service
{
    /// <summary>
    /// Both members are fixed; the empty section {} asks for the whole vehicle watchlist.
    /// </summary>
    public class VehicleWatchlistRequest
    {
        [JsonProperty("section_vehicle")]
        public VehicleSectionInfo SectionVehicle { get; } = new VehicleSectionInfo();

        [JsonProperty("srv_id")]
        public string SrvId { get; } = "9999";
    }

    public class VehicleSectionInfo
    {
        // Section is empty to return all of watchlist by this section
    }
}
