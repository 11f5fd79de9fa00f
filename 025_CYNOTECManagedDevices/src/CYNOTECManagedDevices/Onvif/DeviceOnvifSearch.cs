/*
 * Finds ONVIF devices on the local network with a WS-Discovery probe over UDP. It then reduces the
 * announced addresses to one entry per IPv4 host, each with its distinct ports. StartSearch gives
 * the handler the found list and afterwards always gives it null; the null marks the end of the
 * search, also after a failure or cancellation. AbortSearch cancels the token held by the running
 * search. Logger holds the process-wide logger, which is a no-op until OnvifLogger replaces it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Discovery;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Logging;

namespace CYNOTECManagedDevices.Onvif
{
    public class DeviceOnvifSearch : IDeviceSearch
    {
        /// <summary>
        /// Replaced after each AbortSearch, so a later search on this instance starts out
        /// uncancelled.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        static DeviceOnvifSearch()
        {
            OnvifLogger.Initialize();
        }

        /// <summary>
        /// Runs detached from its caller, so exceptions, including cancellation, are caught and
        /// logged here rather than thrown.
        /// </summary>
        public async void StartSearch(IDeviceSearchEventHandler handler)
        {
            Logger.Default.LogDebug("");
            try
            {
                // Reads the token now. A later AbortSearch cancels this token even though it also
                // replaces the field.
                var result = await FindAsync(handler, _cancellationTokenSource.Token);
                foreach (var device in result)
                {
                    Logger.Default.LogInformation("FoundDevice Host: " + device.Host + ", Ports: [" +
                                                  string.Join(",", device.Ports) + "]");
                }

                handler.OnFoundDevices(result);
            }
            catch (Exception e)
            {
                Logger.Default.LogWarning(e);
            }
            finally
            {
                handler.OnFoundDevices(null);
            }
        }

        public void AbortSearch()
        {
            _cancellationTokenSource.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();
        }

        private async Task<List<FoundDevice>> FindAsync(
            IDeviceSearchEventHandler handler,
            CancellationToken cancellationToken)
        {
            // Matches devices that advertise either the network video transmitter type or the
            // device service type. The probe waits up to 8 seconds and accepts up to 10000
            // answers.
            var findCriteria = new FindCriteria
            {
                ContractTypeNames =
                {
                    new XmlQualifiedName("NetworkVideoTransmitter",
                        "http://www.onvif.org/ver10/network/wsdl"),
                    new XmlQualifiedName("Device",
                        "http://www.onvif.org/ver10/device/wsdl")
                },
                MaxResults = 10000,
                Duration = TimeSpan.FromSeconds(8),
            };

            // Uses the April 2005 version of WS-Discovery on the UDP discovery endpoint.
            var discoveryClient = new DiscoveryClient(new UdpDiscoveryEndpoint(DiscoveryVersion.WSDiscoveryApril2005));
            var response = await discoveryClient.FindTaskAsync(findCriteria, cancellationToken);
            var uris = new List<Uri>();
            foreach (var endpoint in response.Endpoints)
            {
                foreach (var uri in endpoint.ListenUris)
                {
                    if (uri.HostNameType != UriHostNameType.IPv4 ||
                        uri.AbsolutePath != @"/onvif/device_service" ||
                        uri.Host == @"0.0.0.0")
                        continue;

                    uris.Add(uri);
                }
            }

            var foundDevices = new List<FoundDevice>();
            // Groups by host so a device announced on several addresses yields one entry. For
            // example, one host announced on ports 80, 8080 and 80 gives a single entry with Ports
            // [80, 8080].
            foreach (var uriGroup in uris.ToLookup(x => x.Host))
            {
                var foundDevice = new FoundDevice
                {
                    Host = uriGroup.Key,
                    Ports = uriGroup.Select(x => x.Port).Distinct().ToList()
                };
                foundDevices.Add(foundDevice);
            }

            return foundDevices;
        }
    }

    /// <summary>
    /// Shared logger for this namespace. It starts as a no-op and is overwritten when OnvifLogger's
    /// static constructor runs.
    /// </summary>
    public static class Logger
    {
        public static ILogger Default;

        static Logger()
        {
            Default = new NullLogger();
        }
    }
}
