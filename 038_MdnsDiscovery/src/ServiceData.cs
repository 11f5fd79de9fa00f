/*
 * Immutable result of one mDNS instance lookup that compares by value, so it can serve as the key
 * of the set DiscoverAsync uses to report each service once.
 */
using System;
using System.Linq;

namespace MdnsDiscovery
{
    public class ServiceData : IEquatable<ServiceData>
    {
        public ServiceData(string[] addresses, int port, string name, string type, string rawServiceName)
        {
            Addresses = addresses;
            Port = port;
            Name = name;
            Type = type;
            RawServiceName = rawServiceName;
        }

        public string[] Addresses { get; }
        public int Port { get; }
        public string Name { get; }
        public string Type { get; }
        public string RawServiceName { get; }

        /// <summary>
        /// Name, Type, Port and the address array, in order, decide equality; RawServiceName is
        /// ignored, so two answers that differ only there count as equal.
        /// </summary>
        public bool Equals(ServiceData other)
        {
            if (other == null)
            {
                return false;
            }

            return string.Equals(Name, other.Name) && Type == other.Type
                && Port == other.Port && Addresses.SequenceEqual(other.Addresses);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ServiceData);
        }

        /// <summary>
        /// Mixes the same fields as Equals and walks the addresses in order, so equal objects hash
        /// alike; RawServiceName is left out for the same reason.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = 17;

            hash = hash * 23 + Name.GetHashCode();
            hash = hash * 23 + Type.GetHashCode();
            hash = hash * 23 + Port.GetHashCode();
            foreach (var address in Addresses)
            {
                hash = hash * 23 + address.GetHashCode();
            }

            return hash;
        }
    }
}
