namespace ActiveGuard.Serialization
{
    /// <summary>
    /// Id identifies the watchlist; Name is only for display.
    /// </summary>
    public class Watchlist
    {
        /// <summary>
        /// <para>Unique identifier of the watchlist</para>
        /// <para>Type: string</para>
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// <para>Name of the watchlist</para>
        /// <para>Type: string</para>
        /// </summary>
        public string Name { get; set; }
    }
}
