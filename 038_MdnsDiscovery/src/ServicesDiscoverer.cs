/*
 * Finds services on the local network by multicast DNS and fetches a gateway's service list over
 * HTTP. The three public Discover methods differ only in the type strings they pass to
 * DiscoverAsync. DiscoverAsync runs an IPv4 mDNS session for a fixed wait: it queries all services
 * once an interface appears, then asks for the instances of each _tcp.local service. It builds a
 * ServiceData from each answer's additional records and reports each distinct value once through
 * the callback. GetGatewayServices is separate: it sends an HTTP GET for /services to a given host
 * and port and deserializes the JSON.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Makaretu.Dns;
using Newtonsoft.Json;

namespace MdnsDiscovery
{
    public static class ServicesDiscoverer
    {
        /// <summary>
        /// These values are what ParseServiceType or the TXT check store as the type, and
        /// DiscoverAsync matches them against its allowed list case-sensitively.
        /// </summary>
        public static readonly string CynotecServiceType = "cynotec";

        public static readonly string GatewayServiceType = "gateway";

        public static readonly string HttpServiceType = "http";

        public static readonly string RtspServiceType = "rtsp";

        private static readonly int DefaultDiscoveryWaitTime = 1;

        /// <summary>
        /// A discovered service name must fall under this suffix to be followed up with a PTR
        /// query.
        /// </summary>
        private static readonly string ServiceSearchPattern = $"_tcp.local";

        public static async Task DiscoverCynotecServersAsync(
            Func<ServiceData, Task> onDiscoveredAsync,
            CancellationToken cancellationToken,
            TimeSpan? discoveryTimeout = null)
        {
            await DiscoverAsync(onDiscoveredAsync, new[] { CynotecServiceType }, cancellationToken, discoveryTimeout);
        }

        public static async Task DiscoverGatewaysAsync(
            Func<ServiceData, Task> onDiscoveredAsync,
            CancellationToken cancellationToken,
            TimeSpan? discoveryTimeout = null)
        {
            await DiscoverAsync(onDiscoveredAsync, new[] { GatewayServiceType }, cancellationToken, discoveryTimeout);
        }

        /// <summary>
        /// Both types are passed, so one session reports servers and gateways; a device whose TXT
        /// record marks it as a gateway is reported only as a gateway.
        /// </summary>
        public static async Task DiscoverGatewaysAndServersAsync(
            Func<ServiceData, Task> onDiscoveredAsync,
            CancellationToken cancellationToken,
            TimeSpan? discoveryTimeout = null)
        {
            await DiscoverAsync(onDiscoveredAsync, new[] { CynotecServiceType, GatewayServiceType }, cancellationToken, discoveryTimeout);
        }

        /// <summary>
        /// Returns the deserialized body only for status 200 and null for any other status. timeout
        /// is in milliseconds and runs on a token linked to the caller's, so either one cancels the
        /// request, which HttpClient signals by throwing TaskCanceledException rather than
        /// returning null.
        /// </summary>
        public static async Task<GatewayServicesData> GetGatewayServices(string address, int port, CancellationToken cancellationToken, int timeout = 5000)
        {
            var baseUrl = new UriBuilder(Uri.UriSchemeHttp, address, port).ToString().TrimEnd('/');

            using (var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
            {
                cts.CancelAfter(timeout);

                var servicesUrl = $"{baseUrl}/services";
                using (var httpClient = new HttpClient())
                {
                    using (var response = await httpClient.GetAsync(servicesUrl, cts.Token))
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            var gatewayServices = JsonConvert.DeserializeObject<GatewayServicesData>(content);

                            return gatewayServices;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// allowedServices holds the type strings a result must equal exactly. The call returns
        /// only after the wait ends, by timeout or by cancellation.
        /// </summary>
        private static async Task DiscoverAsync(
            Func<ServiceData, Task> onDiscoveredAsync,
            string[] allowedServices,
            CancellationToken cancellationToken,
            TimeSpan? discoveryTimeout = null)
        {
            using (var mdns = new MulticastService())
            {
                mdns.UseIpv4 = true;
                mdns.UseIpv6 = false;

                using (var serviceDiscovery = new ServiceDiscovery(mdns))
                {
                    serviceDiscovery.AnswersContainsAdditionalRecords = true;

                    // Interfaces can be reported more than once, and the flag makes
                    // QueryAllServices run on the first report only.
                    var servicesQueried = false;
                    mdns.NetworkInterfaceDiscovered += (s, e) =>
                    {
                        // query new services only once
                        if (!servicesQueried)
                        {
                            servicesQueried = true;

                            serviceDiscovery.QueryAllServices();
                        }
                    };
                    // Each service type announced in reply to QueryAllServices arrives here, e.g.
                    // _cynotec._tcp.local. Types outside _tcp.local are dropped, and the PTR query
                    // asks for the instances of those that are kept.
                    serviceDiscovery.ServiceDiscovered += (s, serviceName) =>
                    {
                        // limit only to our search pattern
                        if (!serviceName.BelongsTo(ServiceSearchPattern))
                        {
                            return;
                        }

                        // query additional data about the service
                        mdns.SendQuery(serviceName, type: DnsType.PTR);
                    };

                    // Holds the results already reported in this call. Keys compare by
                    // ServiceData.Equals, so a repeated answer with the same name, type, port and
                    // addresses is dropped, while one with a changed address list is reported
                    // again.
                    var existData = new ConcurrentDictionary<ServiceData, bool>();
                    // Rebuilds one ServiceData from an instance answer. Each text field is filled
                    // by the first record that supplies it, while port takes the value of the last
                    // SRV record.
                    serviceDiscovery.ServiceInstanceDiscovered += (s, e) =>
                    {
                        var addresses = new List<string>();
                        var port = 0;
                        var name = string.Empty;
                        var type = string.Empty;
                        var rawServiceName = string.Empty;
                        var isGateway = false;

                        foreach (var record in e.Message.AdditionalRecords)
                        {
                            // in case of duplicated data this name should be the same
                            if (string.IsNullOrEmpty(rawServiceName))
                            {
                                rawServiceName = record.Name.ToString();
                            }

                            if (string.IsNullOrEmpty(name))
                            {
                                // The leftmost label is taken as the instance name, e.g. "cam1"
                                // from cam1._cynotec._tcp.local.
                                name = record.Name.Labels.FirstOrDefault() ?? string.Empty;
                            }

                            // A TXT entry IsGateway=Yes sets the type before the name-based check
                            // below, so a gateway is never read as cynotec or http.
                            if (!isGateway)
                            {
                                if (record is TXTRecord txtRecord)
                                {
                                    foreach (var str in txtRecord.Strings)
                                    {
                                        // Splitting IsGateway=Yes gives two parts; an entry with
                                        // no value or with a second equals sign gives another
                                        // count and is ignored.
                                        var kv = str.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                                        if (kv.Length == 2)
                                        {
                                            if (kv[0].Equals("IsGateway") && kv[1].Equals("Yes"))
                                            {
                                                isGateway = true;
                                                type = GatewayServiceType;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            // This runs per record until a type is found, so the first record
                            // whose name ends in a known type label decides the type, though a TXT
                            // gateway flag in any record replaces it with gateway.
                            if (string.IsNullOrEmpty(type))
                            {
                                type = ParseServiceType(record.Name.Labels);
                            }

                            if (record is SRVRecord srvRecord)
                            {
                                port = srvRecord.Port;
                            }

                            // Each A record adds one address in arrival order, and that order
                            // matters because ServiceData equality compares the arrays element by
                            // element.
                            if (record is ARecord aRecord)
                            {
                                addresses.Add(aRecord.Address.ToString());
                            }
                        }

                        // Without at least one A record and an SRV port other than zero, the
                        // answer is dropped before the type check.
                        if (addresses.Count == 0 || port == 0)
                        {
                            return;
                        }

                        // With the shown callers only cynotec and gateway can match, so rtsp and
                        // http answers are parsed but never reported.
                        var isMatch = false;
                        foreach (var allowedService in allowedServices)
                        {
                            if (allowedService.Equals(type))
                            {
                                isMatch = true;
                                break;
                            }
                        }

                        if (!isMatch)
                        {
                            return;
                        }

                        var data = new ServiceData(addresses.ToArray(), port, name, type, rawServiceName);
                        // TryAdd is atomic, so if handlers overlap, only one of two equal results
                        // gets through.
                        if (!existData.TryAdd(data, true))
                        {
                            return;
                        }

                        onDiscoveredAsync.Invoke(data);
                    };

                    mdns.Start();

                    // wait long enough for everyone to respond
                    try
                    {
                        // Cancellation ends the wait early and is swallowed, so the method returns
                        // normally, and Stop runs in either case.
                        await Task.Delay(discoveryTimeout ?? TimeSpan.FromSeconds(DefaultDiscoveryWaitTime), cancellationToken);
                    }
                    catch (TaskCanceledException)
                    {
                    }
                    finally
                    {
                        mdns.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// Reads the last three labels, e.g. x._cynotec._tcp.local gives "cynotec"; fewer than three labels
        /// or an unknown type gives an empty string.
        /// </summary>
        private static string ParseServiceType(IReadOnlyList<string> labels)
        {
            if (labels.Count >= 3)
            {
                var typeLabel = labels[labels.Count - 3];
                var protocolLabel = labels[labels.Count - 2];
                var localLabel = labels[labels.Count - 1];

                // string.Equals is ordinal and case-sensitive here, so a name ending in
                // _HTTP._tcp.local gives an empty type.
                if (typeLabel.Equals("_rtsp") && protocolLabel.Equals("_tcp") && localLabel.Equals("local"))
                {
                    return RtspServiceType;
                }

                if (typeLabel.Equals("_cynotec") && protocolLabel.Equals("_tcp") && localLabel.Equals("local"))
                {
                    return CynotecServiceType;
                }

                if (typeLabel.Equals("_http") && protocolLabel.Equals("_tcp") && localLabel.Equals("local"))
                {
                    return HttpServiceType;
                }
            }

            return string.Empty;
        }
    }
}
