/*
 * Contract for a client that is set up from a service path plus network and client configuration,
 * and that is given WCF address headers.
 */
using System.Collections.Generic;
using System.ServiceModel.Channels;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    internal interface IClient
    {
        void Initialize(string servicePath, NetworkConfig networkConfig, ClientConfig clientConfig);

	    void SetHeaders(IList<AddressHeader> addressHeaders);
    }
}
