namespace CYNOTEC
{
    /// <summary>How a client reaches a server through the cloud: the server's cloud id, its name and the relay's address.</summary>
    public class CloudConnectionData
    {
        public string ServerId { get; set; }
        public string ServerName { get; set; }
        public string RelayHost { get; set; }
        public string User { get; set; }
    }
}
