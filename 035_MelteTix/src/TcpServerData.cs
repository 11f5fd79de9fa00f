/*
 * Mirrors the camera's tcpserver notificator JSON and lets monitors copy and compare those
 * settings.
 */
using Newtonsoft.Json;

namespace MelteTix
{
    public class TcpServerData
    {
        [JsonProperty(PropertyName = "enabled")]
        public bool Enabled { get; set; }
        [JsonProperty(PropertyName = "port")]
        public int Port { get; set; }
        [JsonProperty(PropertyName = "template")]
        public string Template { get; set; }

        public void CopyFrom(TcpServerData other)
        {
            // A null source leaves the current values unchanged.
            if (other != null)
            {
                Enabled = other.Enabled;
                Port = other.Port;
                Template = other.Template;
            }
        }

        public bool AreEqual(TcpServerData other)
        {
            // A null other counts as different, so callers treat a missing camera entry as needing
            // a write.
            if (other == null) return false;
            if (Enabled != other.Enabled) return false;
            if (Port != other.Port) return false;
            if (!Template.Equals(other.Template)) return false;
            return true;
        }
    }
}
