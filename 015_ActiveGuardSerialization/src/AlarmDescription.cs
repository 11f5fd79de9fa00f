namespace ActiveGuard.Serialization
{
    /// <summary>
    /// Pairs one alarm kind with the watchlists the service has registered for it, as listed in a
    /// service description.
    /// </summary>
    public class AlarmDescription
    {
        /// <summary>
        /// <para>Type of the alarm (event type)</para>
        /// <para>Type: <see cref="AlarmType"/></para>
        /// </summary>
        public AlarmType AlarmType { get; set; }

        /// <summary>
        /// <para>Array of the watchlists registered in the system for current alarm (event)</para>
        /// <para>Type: <see cref="Watchlist"/></para>
        /// </summary>
        public Watchlist[] Watchlists { get; set; }
    }
}
