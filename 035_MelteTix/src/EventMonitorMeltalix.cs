/*
 * Does the same as the Draretia monitor for cameras that serve their LPR config under the VaxALPR
 * API path: it fetches the config, ensures the tcpserver notificator matches this plugin's
 * settings, and uploads only on a difference. It can also post a test plate event so the event
 * path can be checked. Requests are built from the config's scheme, host and web port and go
 * through the base class's Download and Upload helpers.
 */
using System;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CYNOTECManagedDevices;

namespace MelteTix
{
    /// <summary>
    /// Same flow as the Draretia monitor, but the configuration lives under the /VaxALPR/api path.
    /// </summary>
    public class EventMonitorMeltalix : EventMonitorGeneric
    {
        public EventMonitorMeltalix(string id) : base(id) { }

        public override string Type
        {
            get { return TypeName; }
        }

        /// <summary>
        /// Returns true only when a changed config was uploaded. It returns false if data or
        /// notificators is absent, or if nothing differs. The optional tcpServerData receives the
        /// camera's current values and, after an upload, the values written.
        /// </summary>
        protected override bool EnableTcpServer(ConfigData configData, CancellationToken cancellationToken, int timeout, TcpServerData tcpServerData, IOnvifPluginCallBack callback)
        {
            if (configData == null)
            {
                throw new ArgumentNullException(nameof(configData));
            }
            string url = string.Format("{0}://{1}:{2}/VaxALPR/api/lprconfig.cgi", configData.Secure ? "https" : "http", configData.Host, configData.WebPort);
            var data = Download(url, configData.Username, configData.Password, cancellationToken, timeout);
            var mainJdata = JsonConvert.DeserializeObject<JObject>(System.Text.Encoding.UTF8.GetString(data));
            if (mainJdata.ContainsKey("data"))
            {
                var jdata = (JObject)mainJdata["data"];
                if (jdata.ContainsKey("notificators"))
                {
                    var ourTcpServerData = new TcpServerData
                    {
                        Port = DefaultTcpServerPort,
                        Enabled = true,
                        Template = GetTcpServerNotificationTemplate()
                    };
                    TcpServerData resTcpServerData = null;
                    var notificators = (JObject)jdata["notificators"];
                    if (notificators.ContainsKey("tcpserver"))
                    {
                        resTcpServerData = notificators["tcpserver"].ToObject<TcpServerData>();
                        // Adopting the camera's port means only the enabled flag and template are
                        // forced. For example, port 6000 with a different template keeps 6000 but
                        // gets the plugin's template.
                        ourTcpServerData.Port = resTcpServerData.Port;
                    }
                    tcpServerData?.CopyFrom(resTcpServerData);
                    // A missing tcpserver entry leaves resTcpServerData null; AreEqual reports
                    // null as unequal, so the entry is added.
                    if (!ourTcpServerData.AreEqual(resTcpServerData))
                    {
                        notificators["tcpserver"] = JObject.FromObject(ourTcpServerData);
                        // The inner data object is sent, not the outer reply that contained it.
                        data = Upload(url, configData.Username, configData.Password, jdata.ToString(), cancellationToken, timeout);
                        tcpServerData?.CopyFrom(ourTcpServerData);
                        return true;
                    }
                }
            }
            return false;
        }

        protected override bool TriggerTestEvent(ConfigData configData, CancellationToken cancellationToken, int timeout)
        {
            if (configData == null)
            {
                throw new ArgumentNullException(nameof(configData));
            }
            var url = string.Format("{0}://{1}:{2}/VaxALPR/api/test.cgi", configData.Secure ? "https" : "http", configData.Host, configData.WebPort);
            // The newline-terminated JSON body carries the test prefix, a colon and the current
            // UTC time in round-trip format as its plate number.
            var body = string.Concat("{\"plate_number\":\"", LprTestEventPrefix, ":", DateTime.UtcNow.ToString("o"), "\"}\n");
            Upload(url, configData.Username, configData.Password, body, cancellationToken, timeout);
            return true;
        }
        public static readonly string TypeName = "Meltalix";
    }
}
