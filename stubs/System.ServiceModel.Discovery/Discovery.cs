// Stand-in for .NET Framework's System.ServiceModel.Discovery, which NuGet does not serve for .NET 10: the
// WS-Discovery client side that 025's DeviceOnvifSearch calls. It sends one Probe over UDP multicast
// (SOAP 1.2, WS-Discovery April 2005) and collects the XAddrs of the ProbeMatches that arrive within the
// search duration.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;

namespace System.ServiceModel.Discovery
{
    public sealed class DiscoveryVersion
    {
        public static readonly DiscoveryVersion WSDiscoveryApril2005 = new DiscoveryVersion(
            "http://schemas.xmlsoap.org/ws/2005/04/discovery", "http://schemas.xmlsoap.org/ws/2004/08/addressing",
            "urn:schemas-xmlsoap-org:ws:2005:04:discovery");

        private DiscoveryVersion(string ns, string addressingNamespace, string adhocAddress)
        {
            Namespace = ns;
            AddressingNamespace = addressingNamespace;
            AdhocAddress = adhocAddress;
        }

        public string Namespace { get; }

        public string AddressingNamespace { get; }

        public string AdhocAddress { get; }
    }

    public class UdpDiscoveryEndpoint
    {
        public static readonly Uri DefaultIPv4MulticastAddress = new Uri("soap.udp://239.255.255.250:3702");

        public UdpDiscoveryEndpoint(DiscoveryVersion discoveryVersion)
            : this(discoveryVersion, DefaultIPv4MulticastAddress)
        {
        }

        public UdpDiscoveryEndpoint(DiscoveryVersion discoveryVersion, Uri multicastAddress)
        {
            DiscoveryVersion = discoveryVersion;
            MulticastAddress = multicastAddress;
        }

        public DiscoveryVersion DiscoveryVersion { get; }

        /// <summary>Where the Probe goes: the WS-Discovery multicast group, or any host:port (a test's responder).</summary>
        public Uri MulticastAddress { get; set; }
    }

    public class FindCriteria
    {
        public Collection<XmlQualifiedName> ContractTypeNames { get; } = new Collection<XmlQualifiedName>();

        public int MaxResults { get; set; } = int.MaxValue;

        public TimeSpan Duration { get; set; } = TimeSpan.FromSeconds(20);
    }

    public class EndpointDiscoveryMetadata
    {
        public Collection<Uri> ListenUris { get; } = new Collection<Uri>();

        public Collection<XmlQualifiedName> ContractTypeNames { get; } = new Collection<XmlQualifiedName>();
    }

    public class FindResponse
    {
        public Collection<EndpointDiscoveryMetadata> Endpoints { get; } = new Collection<EndpointDiscoveryMetadata>();
    }

    public class DiscoveryClient
    {
        private const string Soap12Namespace = "http://www.w3.org/2003/05/soap-envelope";
        private readonly UdpDiscoveryEndpoint _endpoint;

        public DiscoveryClient(UdpDiscoveryEndpoint endpoint)
        {
            _endpoint = endpoint ?? throw new ArgumentNullException(nameof(endpoint));
        }

        public async Task<FindResponse> FindTaskAsync(FindCriteria criteria, CancellationToken cancellationToken)
        {
            var version = _endpoint.DiscoveryVersion;
            var messageId = "urn:uuid:" + Guid.NewGuid();
            byte[] probe = Encoding.UTF8.GetBytes(CreateProbe(version, messageId, criteria));
            var target = new IPEndPoint(IPAddress.Parse(_endpoint.MulticastAddress.Host), _endpoint.MulticastAddress.Port);
            var response = new FindResponse();
            using (var udp = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
            using (var timeout = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
            {
                if (target.Address.IsIPv6Multicast || IsIPv4Multicast(target.Address))
                    udp.MulticastLoopback = true;
                await udp.SendAsync(probe, probe.Length, target).ConfigureAwait(false);
                timeout.CancelAfter(criteria.Duration);
                while (response.Endpoints.Count < criteria.MaxResults)
                {
                    UdpReceiveResult received;
                    try
                    {
                        received = await udp.ReceiveAsync(timeout.Token).ConfigureAwait(false);
                    }
                    catch (OperationCanceledException)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        break;
                    }

                    foreach (var match in ParseProbeMatches(version, messageId, received.Buffer))
                        response.Endpoints.Add(match);
                }
            }

            return response;
        }

        private static bool IsIPv4Multicast(IPAddress address)
        {
            var bytes = address.GetAddressBytes();
            return bytes.Length == 4 && bytes[0] >= 224 && bytes[0] <= 239;
        }

        private static string CreateProbe(DiscoveryVersion version, string messageId, FindCriteria criteria)
        {
            XNamespace s = Soap12Namespace, a = version.AddressingNamespace, d = version.Namespace;
            var types = new XElement(d + "Types");
            var prefixes = new List<XAttribute>();
            int i = 0;
            var names = new List<string>();
            foreach (var name in criteria.ContractTypeNames)
            {
                string prefix = "dp" + i++;
                prefixes.Add(new XAttribute(XNamespace.Xmlns + prefix, name.Namespace));
                names.Add(prefix + ":" + name.Name);
            }

            types.Add(prefixes);
            types.Value = string.Join(" ", names);
            var envelope = new XElement(s + "Envelope",
                new XAttribute(XNamespace.Xmlns + "s", s), new XAttribute(XNamespace.Xmlns + "a", a), new XAttribute(XNamespace.Xmlns + "d", d),
                new XElement(s + "Header",
                    new XElement(a + "Action", version.Namespace + "/Probe"),
                    new XElement(a + "MessageID", messageId),
                    new XElement(a + "To", version.AdhocAddress)),
                new XElement(s + "Body", new XElement(d + "Probe", criteria.ContractTypeNames.Count > 0 ? types : null)));
            return envelope.ToString(SaveOptions.DisableFormatting);
        }

        private static IEnumerable<EndpointDiscoveryMetadata> ParseProbeMatches(DiscoveryVersion version, string messageId, byte[] datagram)
        {
            XDocument document;
            try
            {
                document = XDocument.Parse(Encoding.UTF8.GetString(datagram));
            }
            catch (XmlException)
            {
                yield break;
            }

            XNamespace a = version.AddressingNamespace, d = version.Namespace;
            var relatesTo = document.Descendants(a + "RelatesTo").FirstOrDefault()?.Value;
            if (relatesTo != null && relatesTo.Trim() != messageId)
                yield break;
            foreach (var match in document.Descendants(d + "ProbeMatch"))
            {
                // Only ListenUris is filled, from the whitespace-separated XAddrs. The match's
                // Types, Scopes and endpoint address are not read, so ContractTypeNames stays
                // empty, where WCF's client fills it from the match.
                var metadata = new EndpointDiscoveryMetadata();
                foreach (var xaddr in (match.Element(d + "XAddrs")?.Value ?? string.Empty).Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (Uri.TryCreate(xaddr, UriKind.Absolute, out var uri))
                        metadata.ListenUris.Add(uri);
                }

                yield return metadata;
            }
        }
    }
}
