namespace MelteTix
{
    /// <summary>
    /// How the plug-in reaches the camera: web access for the notifier settings, and the TCP port
    /// that plate events are pushed on (user setting, device setting or default).
    /// </summary>
    public class ConfigData
    {
        public string Host { get; set; }

        public int WebPort { get; set; }

        public bool Secure { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        /// <summary>The port set for the device in its advanced configuration.</summary>
        public int? UserTcpServerPort { get; set; }

        /// <summary>The port the device model names.</summary>
        public int? DefaultTcpServerPort { get; set; }

        public bool? UseDeviceTimestamp { get; set; }

        /// <summary>Null never compares equal, so a first configuration always counts as a change.</summary>
        public bool AreEqual(ConfigData other)
        {
            return other != null
                && Host == other.Host
                && WebPort == other.WebPort
                && Secure == other.Secure
                && Username == other.Username
                && Password == other.Password
                && UserTcpServerPort == other.UserTcpServerPort
                && DefaultTcpServerPort == other.DefaultTcpServerPort
                && UseDeviceTimestamp == other.UseDeviceTimestamp;
        }

        /// <summary>
        /// The user's port first, then the port the camera's notifier uses, then the model's
        /// default, then defaultPort.
        /// </summary>
        public int GetTcpServerPort(int devicePort, int defaultPort)
        {
            if (UserTcpServerPort.HasValue && UserTcpServerPort.Value > 0)
                return UserTcpServerPort.Value;
            if (devicePort > 0)
                return devicePort;
            if (DefaultTcpServerPort.HasValue && DefaultTcpServerPort.Value > 0)
                return DefaultTcpServerPort.Value;
            return defaultPort;
        }
    }
}
