namespace CentralServer
{
    /// <summary>
    /// Resource ids the central server defines itself, whatever the configuration holds.
    /// </summary>
    public static class BuiltInResources
    {
        /// <summary>The central server's own resource: its name is the system's name.</summary>
        public const int CenralServerId = 1;
    }
}
