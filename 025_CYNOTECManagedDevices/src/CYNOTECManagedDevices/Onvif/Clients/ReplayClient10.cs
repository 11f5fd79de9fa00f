/*
 * Asks a device's replay service for a playback URI of a recording and for the service's
 * capabilities. Both device calls go through the inherited Execute with false as the second
 * argument. The URI request is built from the stream type the caller picks and is sent fresh on
 * every call. The capabilities answer is obtained through the caller's Context under a fixed key
 * from CacheId, with the device cache id passed alongside it.
 */
using System;
using CYNOTECManagedDevices.Serialization;
using CYNOTECManagedDevices.Serialization.Data;
using Wcf.MessageContracts.Onvif;
using Wcf.MessageContracts.Onvif.Ver10.Replay;
using Drarono.CacheManager;


namespace CYNOTECManagedDevices.Onvif.Clients {

    internal class ReplayClient10 : Client<ReplayServiceClient10> {

        /// <summary>
        /// Both arguments are checked for null before any request is built, and the context also
        /// supplies the cancellation token handed to the device call.
        /// </summary>
        public string GetReplayUri(string recordingToken, RtspStreamType rtspStreamType, Context context) {

            if (recordingToken == null)
                throw new ArgumentNullException("recordingToken");

            if (context == null)
                throw new ArgumentNullException("context");

            StreamSetup streamSetup;
            // Maps the three stream types onto stream setups: RtspOverTcp gives unicast over RTSP,
            // RtspOverUdp gives unicast over UDP, and MulticastRtpOverUdp gives multicast over
            // UDP. Any other enum value throws before the device is contacted.
            switch (rtspStreamType) {
                case RtspStreamType.RtspOverTcp:
                    streamSetup = new StreamSetup {
                        Stream = StreamType.RTPUnicast,
                        Transport = new Transport {
                            Protocol = TransportProtocol.RTSP
                        }
                    };
                    break;
                case RtspStreamType.RtspOverUdp:
                    streamSetup = new StreamSetup {
                        Stream = StreamType.RTPUnicast,
                        Transport = new Transport {
                            Protocol = TransportProtocol.UDP
                        }
                    };
                    break;
                case RtspStreamType.MulticastRtpOverUdp:
                    streamSetup = new StreamSetup {
                        Stream = StreamType.RTPMulticast,
                        Transport = new Transport {
                            Protocol = TransportProtocol.UDP
                        }
                    };
                    break;
                default:
                    throw new ArgumentOutOfRangeException("rtspStreamType", rtspStreamType, null);
            }

            return Execute(
                c => c.GetReplayUri(new GetReplayUriRequest(streamSetup, recordingToken), context.CancellationToken).Uri,
                false
            );
        }

        public Capabilities4 GetServiceCapabilities(Context context) {

            if (context == null)
                throw new ArgumentNullException("context");

            return context
                .GetOrCreate(
                    CacheId.GetServiceCapabilities(),
                    () => Execute(
                        channel => channel.GetServiceCapabilities(
                            new GetServiceCapabilitiesRequest(),
                            context.CancellationToken
                        ).Capabilities,
                        false)
                    ,
                    DeviceOnvif.CacheId.Device()
                );
        }

        /// <summary>
        /// Keys are produced by delegates, so the string is built on each lookup; here it is always
        /// the text ReplayClient10.GetServiceCapabilities().
        /// </summary>
        public static class CacheId {

            public static readonly Func<string> GetServiceCapabilities = () => string.Format("{0}.GetServiceCapabilities()", "ReplayClient10");
        }
    }
}
