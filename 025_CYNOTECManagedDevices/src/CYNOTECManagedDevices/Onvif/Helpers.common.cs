/*
 * Static extension and mapping helpers shared by the ONVIF client code. Deep copy, conversion and
 * equality work by round-tripping objects through Serializer.Default. ToJson builds on that copy
 * so it can mask the password without touching the caller's object. The remaining members
 * translate between ONVIF message-contract enums, strings and resolutions and this library's
 * Serialization.Data types, returning null or throwing when a value has no counterpart.
 * IsCommunicationException unwraps wrapper exceptions first and then decides whether a failure is
 * transport-level.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using AuthenticationSchemes = System.Net.AuthenticationSchemes;
using ClientCredentialType = System.ServiceModel.HttpClientCredentialType;
using WebException = System.Net.WebException;
using IOException = System.IO.IOException;
using VideoEncoding = Wcf.MessageContracts.Onvif.VideoEncoding;
using Message = Wcf.MessageContracts.Onvif.Message;
using Data = CYNOTECManagedDevices.Serialization.Data;
using CYNOTECManagedDevices.Serialization;
using CYNOTECManagedDevices.Serialization.Data;
using Wcf.MessageContracts.Onvif;

namespace CYNOTECManagedDevices.Onvif
{
    static partial class Helpers
    {
        /// <summary>
        /// Deep-copies by serializing and then deserializing back to the same type, so the copy
        /// holds only the state that survives that round trip.
        /// </summary>
        public static T CloneBySerialization<T>(this T @object)
        {
            var cloned = Serializer.Default.Serialize(@object);
            return Serializer.Default.Deserialize<T>(cloned);
        }

        /// <summary>
        /// Uses the same round trip as CloneBySerialization, but reads the serialized form back as
        /// a different type T, so members carry over through their serialized form rather than by
        /// assignment.
        /// </summary>
        public static T ConvertBySerialization<T>(this object @object)
        {
            var table1 = Serializer.Default.Serialize(@object);
            return Serializer.Default.Deserialize<T>(table1);
        }

        /// <summary>
        /// Two objects count as equal when their serialized forms are equal by Equals, so reference
        /// identity plays no part and only serialized state is compared.
        /// </summary>
        public static bool EqualsBySerialization<T>(this T object1, T object2) 
        {
            var table1 = Serializer.Default.Serialize(object1);

            var table2 = Serializer.Default.Serialize(object2);

            return table1.Equals(table2);
        }


        /// <summary>
        /// Works on a clone so the masked password never reaches the caller's object; if the clone
        /// comes back null, masking is skipped and null is passed to the indented serializer.
        /// </summary>
        public static string ToJson(this TransportConfigRtsp transportConfigRtsp)
        {
            var cloned = transportConfigRtsp.CloneBySerialization();
            if (cloned != null)
            {
                cloned.Password = "********";
            }
            return Serializer.DefaultIndented.Serialize(cloned);
        }

        /// <summary>
        /// Timeout, socket, I/O, cancellation (TaskCanceledException derives from
        /// OperationCanceledException) and WCF communication failures all count as communication
        /// errors. A WebException counts only for the five listed statuses, so a ProtocolError
        /// status returns false. A null exception returns false because every type test fails.
        /// </summary>
        public static bool IsCommunicationException(this Exception ex)
        {
            // Unwraps AggregateException and TargetInvocationException until it reaches a
            // non-wrapper or one without an inner exception; for an AggregateException only
            // InnerException, its first inner exception, is followed.
            while (ex is AggregateException or TargetInvocationException && ex.InnerException != null)
            {
                ex = ex.InnerException ?? ex;
            }

            return ex is TimeoutException ||
                ex is SocketException ||
                (ex is WebException webException && webException.Status is WebExceptionStatus.Timeout
                    or WebExceptionStatus.ConnectFailure or WebExceptionStatus.SendFailure
                    or WebExceptionStatus.ReceiveFailure or WebExceptionStatus.NameResolutionFailure) ||
                ex is OperationCanceledException ||
                ex is IOException ||
                ex is CommunicationException;
        }

        /// <summary>
        /// Only the Initialized and Changed property operations map to an event operation; an
        /// unspecified operation or any other value gives None.
        /// </summary>
        public static Events.Operation GetOperation(this Message message)
        {
            if (message.PropertyOperationSpecified)
            {
                switch (message.PropertyOperation)
                {
                    case PropertyOperation.Initialized:
                        return Events.Operation.PropertyInitialized;
                    case PropertyOperation.Changed:
                        return Events.Operation.PropertyChanged;
                }
            }

            return Events.Operation.None;
        }

        public static string GetRtspDebugString(this TransportConfigRtsp transportConfigRtsp, StreamKind streamKind)
        {
            switch (streamKind)
            {
                case StreamKind.MainStream:
                {
                    if (string.IsNullOrWhiteSpace(transportConfigRtsp.Host))
                    {
                        return null;
                    }
                    return $"rtsp://{transportConfigRtsp.Username}@{transportConfigRtsp.Host}:{transportConfigRtsp.Port}{transportConfigRtsp.Path}";
                }

                // The substream uses its own host, port and path but shares the main stream's user
                // name.
                case StreamKind.SubStream:
                {
                    if (string.IsNullOrWhiteSpace(transportConfigRtsp.SubstreamHost))
                    {
                        return null;
                    }
                    return $"rtsp://{transportConfigRtsp.Username}@{transportConfigRtsp.SubstreamHost}:{transportConfigRtsp.SubstreamPort}{transportConfigRtsp.SubstreamPath}";
                }

                default:
                    return null;
            }
        }

        /// <summary>
        /// H264_Main10 and all non-H264 profiles have no H264Profile counterpart and give null.
        /// </summary>
        public static H264Profile? H264ProfileFromVideoProfile(this VideoProfile profile)
        {
            switch (profile)
            {
                case VideoProfile.H264_Baseline:
                    return H264Profile.Baseline;
                case VideoProfile.H264_Main:
                    return H264Profile.Main;
                case VideoProfile.H264_Extended:
                    return H264Profile.Extended;
                case VideoProfile.H264_High:
                    return H264Profile.High;
                default:
                    return null;
            }
        }

        /// <summary>
        /// None and Certificate both become Anonymous, and InheritedFromHost becomes
        /// AuthenticationSchemes.None; any other value throws NotSupportedException.
        /// </summary>
        public static AuthenticationSchemes MapToAuthenticationScheme(ClientCredentialType clientCredentialType)
        {
            switch (clientCredentialType)
            {
                case ClientCredentialType.None:
                case ClientCredentialType.Certificate:
                    return AuthenticationSchemes.Anonymous;
                case ClientCredentialType.Basic:
                    return AuthenticationSchemes.Basic;
                case ClientCredentialType.Digest:
                    return AuthenticationSchemes.Digest;
                case ClientCredentialType.Ntlm:
                    return AuthenticationSchemes.Ntlm;
                case ClientCredentialType.Windows:
                    return AuthenticationSchemes.Negotiate;
                case ClientCredentialType.InheritedFromHost:
                    return AuthenticationSchemes.None;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Reverses MapToAuthenticationScheme for single schemes only. AuthenticationSchemes is a
        /// flags enum, so a combination such as Basic | Digest, or None itself, reaches the default
        /// branch and throws. Round trips lose information: Certificate becomes Anonymous and then
        /// None.
        /// </summary>
        public static ClientCredentialType MapToClientCredentialType(AuthenticationSchemes authenticationSchemes)
        {
            switch (authenticationSchemes)
            {
                case AuthenticationSchemes.Anonymous:
                    return ClientCredentialType.None;
                case AuthenticationSchemes.Basic:
                    return ClientCredentialType.Basic;
                case AuthenticationSchemes.Digest:
                    return ClientCredentialType.Digest;
                case AuthenticationSchemes.Ntlm:
                    return ClientCredentialType.Ntlm;
                case AuthenticationSchemes.Negotiate:
                    return ClientCredentialType.Windows;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Only JPEG, MPEG4 and H264 map to the message-contract encoding here; H265 and any other
        /// value give null.
        /// </summary>
        public static VideoEncoding? Media10VideoEncodingFromVideoEncoding(this Data.VideoEncoding encoding)
        {
            switch (encoding)
            {
                case Data.VideoEncoding.JPEG:
                    return VideoEncoding.JPEG;
                case Data.VideoEncoding.MPEG4:
                    return VideoEncoding.MPEG4;
                case Data.VideoEncoding.H264:
                    return VideoEncoding.H264;
                default:
                    return null;
            }
        }

        public static Mpeg4Profile? Mpeg4ProfileFromVideoProfile(this VideoProfile profile)
        {
            switch (profile)
            {
                case VideoProfile.MPV4_SP:
                    return Mpeg4Profile.SP;
                case VideoProfile.MPV4_ASP:
                    return Mpeg4Profile.ASP;
                default:
                    return null;
            }
        }

        public static Data.Resolution ToResolution(this VideoResolution resolution)
        {
            return new Data.Resolution(resolution.Width, resolution.Height);
        }

        public static Data.Resolution ToResolution(this VideoResolution2 resolution)
        {
            return new Data.Resolution(resolution.Width, resolution.Height);
        }

        /// <summary>
        /// Unlike the nullable mappers, an unknown stream type throws ArgumentOutOfRangeException
        /// instead of returning null.
        /// </summary>
        public static RtpMode ToRtpMode(this RtspStreamType rtspStreamType)
        {
            switch (rtspStreamType)
            {
                case RtspStreamType.RtpUnicast:
                    return RtpMode.Unicast;
                case RtspStreamType.RtpMulticast:
                    return RtpMode.Multicast;
                case RtspStreamType.RtpWithRtsp:
                    return RtpMode.WithRtsp;
                default:
                    throw new ArgumentOutOfRangeException(nameof(rtspStreamType), rtspStreamType, null);
            }
        }

        public static VideoResolution ToVideoResolution(this Data.Resolution resolution)
        {
            return new VideoResolution {Width = resolution.Width, Height = resolution.Height};
        }

        public static VideoResolution2 ToVideoResolution2(this Data.Resolution resolution)
        {
            return new VideoResolution2 { Width = resolution.Width, Height = resolution.Height };
        }

        /// <summary>
        /// Reverses Media10VideoEncodingFromVideoEncoding; unknown values give null.
        /// </summary>
        public static Data.VideoEncoding? VideoEncodingFromMedia10Encoding(VideoEncoding encoding)
        {
            switch (encoding)
            {
                case VideoEncoding.JPEG:
                    return Data.VideoEncoding.JPEG;
                case VideoEncoding.MPEG4:
                    return Data.VideoEncoding.MPEG4;
                case VideoEncoding.H264:
                    return Data.VideoEncoding.H264;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Produces the Media2 encoding names, writing MPEG4 as "MPV4-ES";
        /// VideoEncodingFromMedia2String parses these back. Unmapped values give null.
        /// </summary>
        public static string VideoEncodingToMedia2String(Data.VideoEncoding encoding)
        {
            switch (encoding)
            {
                case Data.VideoEncoding.JPEG:
                    return "JPEG";
                case Data.VideoEncoding.MPEG4:
                    return "MPV4-ES";
                case Data.VideoEncoding.H264:
                    return "H264";
                case Data.VideoEncoding.H265:
                    return "H265";
                default:
                    return null;
            }
        }

        /// <summary>
        /// A null input and an unmapped H264 profile both yield null, so callers cannot tell the
        /// two apart.
        /// </summary>
        public static VideoProfile? VideoProfileFromH264Profile(H264Profile? profile)
        {
            if (profile == null)
            {
                return null;
            }

            switch (profile.Value)
            {
                case H264Profile.Baseline:
                    return VideoProfile.H264_Baseline;
                case H264Profile.Main:
                    return VideoProfile.H264_Main;
                case H264Profile.Extended:
                    return VideoProfile.H264_Extended;
                case H264Profile.High:
                    return VideoProfile.H264_High;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Case-insensitive reverse of VideoProfileToMedia2String: "main10" gives H264_Main10,
        /// while null or an unrecognised name gives null. Each comparison uses the invariant
        /// culture, so the result does not depend on the current culture.
        /// </summary>
        public static VideoProfile? VideoProfileFromMedia2String(string profile)
        {
            if (profile == null)
            {
                return null;
            }

            if (profile.Equals("Simple", StringComparison.InvariantCultureIgnoreCase))
            {
                return VideoProfile.MPV4_SP;
            }

            if (profile.Equals("AdvancedSimple", StringComparison.InvariantCultureIgnoreCase))
            {
                return VideoProfile.MPV4_ASP;
            }

            if (profile.Equals("Baseline", StringComparison.InvariantCultureIgnoreCase))
            {
                return VideoProfile.H264_Baseline;
            }

            if (profile.Equals("Main", StringComparison.InvariantCultureIgnoreCase))
            {
                return VideoProfile.H264_Main;
            }

            if (profile.Equals("Main10", StringComparison.InvariantCultureIgnoreCase))
            {
                return VideoProfile.H264_Main10;
            }

            if (profile.Equals("Extended", StringComparison.InvariantCultureIgnoreCase))
            {
                return VideoProfile.H264_Extended;
            }

            if (profile.Equals("High", StringComparison.InvariantCultureIgnoreCase))
            {
                return VideoProfile.H264_High;
            }

            return null;
        }

        /// <summary>
        /// As in VideoProfileFromH264Profile, a null input gives a null result.
        /// </summary>
        public static VideoProfile? VideoProfileFromMpeg4Profile(Mpeg4Profile? profile)
        {
            if (profile == null)
            {
                return null;
            }

            switch (profile.Value)
            {
                case Mpeg4Profile.SP:
                    return VideoProfile.MPV4_SP;
                case Mpeg4Profile.ASP:
                    return VideoProfile.MPV4_ASP;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Covers the same seven profiles that VideoProfileFromMedia2String parses, so those values
        /// round-trip; any other profile gives null.
        /// </summary>
        public static string VideoProfileToMedia2String(VideoProfile profile)
        {
            switch (profile)
            {
                case VideoProfile.MPV4_SP:
                    return "Simple";
                case VideoProfile.MPV4_ASP:
                    return "AdvancedSimple";
                case VideoProfile.H264_Baseline:
                    return "Baseline";
                case VideoProfile.H264_Main:
                    return "Main";
                case VideoProfile.H264_Main10:
                    return "Main10";
                case VideoProfile.H264_Extended:
                    return "Extended";
                case VideoProfile.H264_High:
                    return "High";
                default:
                    return null;
            }
        }
    }
}
