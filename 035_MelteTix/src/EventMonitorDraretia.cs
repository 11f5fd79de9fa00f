/*
 * Keeps a Draretia camera's LPR configuration pointing its TCP-server notificator at this plugin,
 * and can fire a test plate event. Both requests go to URLs built from the scheme, host and web
 * port in the config. Both use the base class's Download and Upload helpers with the same
 * credentials, token and timeout. Enabling is a read, compare and write cycle: the camera's config
 * is fetched and checked, and it is posted back only when the notificator differs.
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
    /// Monitor for cameras that serve the LPR configuration under the /draretia path.
    /// </summary>
    public class EventMonitorDraretia : EventMonitorGeneric
    {
        public EventMonitorDraretia(string id) : base(id) { }

        public override string Type
        {
            get { return TypeName; }
        }

        /// <summary>
        /// Returns true only after uploading a changed config. It returns false when the reply
        /// lacks a data or notificators object, or when the camera already matches. If
        /// tcpServerData is given, it first receives the camera's current settings and, after an
        /// upload, the written ones.
        /// </summary>
        protected override bool EnableTcpServer(ConfigData configData, CancellationToken cancellationToken, int timeout, TcpServerData tcpServerData, IOnvifPluginCallBack callback)
        {
            if (configData == null)
            {
                throw new ArgumentNullException(nameof(configData));
            }
            var url = string.Format("{0}://{1}:{2}/draretia/lprconfig.cgi", configData.Secure ? "https" : "http", configData.Host, configData.WebPort);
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
                        // The camera's own port is kept, so only the enabled flag and template are
                        // enforced. For example, a camera on port 5000 with enabled false ends up
                        // on 5000 with enabled true.
                        ourTcpServerData.Port = resTcpServerData.Port;
                    }
                    tcpServerData?.CopyFrom(resTcpServerData);
                    // With no tcpserver entry, resTcpServerData stays null, which AreEqual treats
                    // as different, so the entry gets created.
                    if (!ourTcpServerData.AreEqual(resTcpServerData))
                    {
                        notificators["tcpserver"] = JObject.FromObject(ourTcpServerData);
                        // Only the inner data object is posted back, not the wrapper it arrived
                        // in.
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
            var url = string.Format("{0}://{1}:{2}/draretia/test.cgi", configData.Secure ? "https" : "http", configData.Host, configData.WebPort);
            // The body is a single JSON object ending in a newline. Its plate_number is the test
            // prefix, a colon and the current UTC time in round-trip format.
            var body = string.Concat("{\"plate_number\":\"", LprTestEventPrefix, ":", DateTime.UtcNow.ToString("o"), "\"}\n");
            Upload(url, configData.Username, configData.Password, body, cancellationToken, timeout);
            return true;
        }

        public static readonly string TypeName = "Draretia";
    }
}
