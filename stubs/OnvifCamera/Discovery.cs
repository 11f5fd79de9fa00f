// Stand-in camera's WS-Discovery end: joins the WS-Discovery multicast group (239.255.255.250:3702)
// and answers each Probe (April 2005 version) with a ProbeMatch naming its device service address.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace OnvifCamera
{
    public partial class OnvifCameraDevice
    {
        private UdpClient _discovery;

        /// <summary>Starts answering WS-Discovery probes; false where this machine allows no multicast.</summary>
        public bool StartDiscovery()
        {
            try
            {
                var udp = new UdpClient(AddressFamily.InterNetwork);
                udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                udp.Client.Bind(new IPEndPoint(IPAddress.Any, 3702));
                udp.JoinMulticastGroup(IPAddress.Parse("239.255.255.250"));
                _discovery = udp;
                _ = Task.Run(AnswerProbes);
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private async Task AnswerProbes()
        {
            XNamespace s = "http://www.w3.org/2003/05/soap-envelope", a = "http://schemas.xmlsoap.org/ws/2004/08/addressing", d = "http://schemas.xmlsoap.org/ws/2005/04/discovery";
            while (true)
            {
                UdpReceiveResult received;
                try
                {
                    received = await _discovery.ReceiveAsync();
                }
                catch (Exception ex) when (ex is ObjectDisposedException || ex is SocketException)
                {
                    return;
                }

                XDocument probe;
                try
                {
                    probe = XDocument.Parse(Encoding.UTF8.GetString(received.Buffer));
                }
                catch (System.Xml.XmlException)
                {
                    continue;
                }
                // Any Probe is answered: its Types and Scopes are never read, whereas a
                // WS-Discovery target service replies only to probes whose types and scopes it
                // matches.
                if (probe.Root?.Element(s + "Body")?.Element(d + "Probe") == null)
                    continue;
                string messageId = probe.Root.Element(s + "Header")?.Element(a + "MessageID")?.Value;
                // XAddrs always names the loopback address, whatever interface the probe came in
                // on, while a networked camera advertises an address the prober can reach.
                var match = new XElement(s + "Envelope", new XAttribute(XNamespace.Xmlns + "s", s), new XAttribute(XNamespace.Xmlns + "a", a), new XAttribute(XNamespace.Xmlns + "d", d),
                    new XElement(s + "Header",
                        new XElement(a + "Action", d.NamespaceName + "/ProbeMatches"),
                        new XElement(a + "MessageID", "urn:uuid:" + Guid.NewGuid()),
                        new XElement(a + "RelatesTo", messageId),
                        new XElement(a + "To", "http://schemas.xmlsoap.org/ws/2004/08/addressing/role/anonymous")),
                    new XElement(s + "Body", new XElement(d + "ProbeMatches", new XElement(d + "ProbeMatch",
                        new XElement(a + "EndpointReference", new XElement(a + "Address", "urn:uuid:" + Port.ToString("D8") + "-0000-0000-0000-000000000000")),
                        new XElement(d + "Types", "dn:NetworkVideoTransmitter", new XAttribute(XNamespace.Xmlns + "dn", "http://www.onvif.org/ver10/network/wsdl")),
                        new XElement(d + "Scopes", "onvif://www.onvif.org/name/" + Model),
                        new XElement(d + "XAddrs", $"http://127.0.0.1:{Port}/onvif/device_service"),
                        new XElement(d + "MetadataVersion", 1)))));
                byte[] bytes = Encoding.UTF8.GetBytes(match.ToString(SaveOptions.DisableFormatting));
                try
                {
                    await _discovery.SendAsync(bytes, bytes.Length, received.RemoteEndPoint);
                }
                catch (SocketException)
                {
                }
            }
        }
    }
}
