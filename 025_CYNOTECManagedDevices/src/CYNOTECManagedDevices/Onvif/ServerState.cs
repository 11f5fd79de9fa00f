/*
 * Stored state of one channel: two hashes, network settings, request options and the result of
 * setting up the channel. It is turned into JSON and read back through the shared config
 * serializer. Serialize writes the five parts as named elements of one object, and Deserialize
 * reads each back by the same name, so both sides must use the same names.
 */
using System.Collections.Generic;
using CYNOTECManagedDevices.Serialization;

namespace CYNOTECManagedDevices.Onvif
{
    internal class ChannelStateRequestOptions
    {
        public bool AudioEnabled { get; set; }
    }

    internal class ChannelStateResult
    {
        public string AudioOutputProfileToken { get; set; }
        public ConfigurationFlags ConfigurationFlags { get; set; }
        public TransportConfigRtsp Transport { get; set; }
    }

    internal class ChannelState
    {
        public string DataHash { get; set; }
        public NetworkConfig Network { get; set; }
        public ChannelStateRequestOptions Options { get; set; }
        public ChannelStateResult Result { get; set; }
        public string StateHash { get; set; }

        /// <summary>
        /// Blank input, or a failure while reading any element, gives null rather than a partly
        /// filled state.
        /// </summary>
        public static ChannelState Deserialize(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
                return null;
            try
            {
                return new ChannelState
                {
                    DataHash = ConfigSerializer.Default.GetElement<string>(json, "DataHash"),
                    Options = ConfigSerializer.Default.GetElement<ChannelStateRequestOptions>(json, "Options"),
                    StateHash = ConfigSerializer.Default.GetElement<string>(json, "StateHash"),
                    Network = ConfigSerializer.Default.GetElement<NetworkConfig>(json, "Network"),
                    Result = ConfigSerializer.Default.GetElement<ChannelStateResult>(json, "Result")
                };
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// A null channelState throws before the serializer is reached.
        /// </summary>
        public static string Serialize(ChannelState channelState)
        {
            var result = new Dictionary<string, object>
            {
                ["DataHash"] = channelState.DataHash,
                ["Options"] = channelState.Options,
                ["StateHash"] = channelState.StateHash,
                ["Network"] = channelState.Network,
                ["Result"] = channelState.Result
            };

            return ConfigSerializer.Default.Serialize(result);
        }
    }
}
