namespace ZaldeVik
{
    /// <summary>
    /// How the plug-in reaches the camera: host, web port (HTTP and the VCA web socket), TLS and
    /// credentials, from the device's network configuration.
    /// </summary>
    public class DriverConfigData
    {
        public string Host { get; set; }

        public int WebPort { get; set; }

        public bool Secure { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        /// <summary>Null never compares equal, so a first configuration always counts as a change.</summary>
        public bool AreEqual(DriverConfigData other)
        {
            return other != null
                && Host == other.Host
                && WebPort == other.WebPort
                && Secure == other.Secure
                && Username == other.Username
                && Password == other.Password;
        }
    }
}
