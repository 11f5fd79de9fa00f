/*
 * Holds an address, a port and a URL as settable properties.
 */
namespace MediaSharingServiceShared
{
    public class AddressResponseData
    {
        public string Address { get; set; }

        public int Port { get; set; }

        public string Url { get; set; }
    }
}
