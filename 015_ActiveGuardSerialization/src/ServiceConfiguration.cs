/*
 * These are plain settings classes. ServiceConfiguration pairs one Connection with an array of
 * Events, and each Event ties an AlarmType and its watchlists to channel numbers.
 */
namespace ActiveGuard.Serialization
{
    public class Connection
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool IsHttps { get; set; }
    }

    public class Event
    {
        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Left unset, this stays 0, which no AlarmType member names.
        /// </summary>
        public AlarmType AlarmType { get; set; }
        public Watchlist[] Watchlists { get; set; }
        public int[] Channels { get; set; }
    }

    public class ServiceConfiguration
    {
        public Connection Connection { get; set; }
        public Event[] Events { get; set; }
    }
}
