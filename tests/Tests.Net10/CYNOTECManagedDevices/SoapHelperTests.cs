/*
 * Tests SOAP message handling in both directions. Requests are written through PrepareRequest on a
 * WebRequest that keeps the body in memory. The body is then parsed to check element names and
 * namespaces. Responses go through SoapHelper.DeserializeResponse, which is expected to fill
 * message contracts, repair malformed device markup, and throw OnvifFaultException for a fault.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using CYNOTECManagedDevices.Onvif;
using CYNOTECManagedDevices.Onvif.Clients;
using Wcf.MessageContracts.Onvif;
using Xunit;
using DeviceMessages = Wcf.MessageContracts.Onvif.Ver10.Device;
using MediaMessages = Wcf.MessageContracts.Onvif.Ver10.Media;
using PtzMessages = Wcf.MessageContracts.Onvif.Ver20.Ptz;

namespace Tests.CYNOTECManagedDevices
{
    public class SoapHelperTests
    {
        private static readonly XNamespace Soap12 = "http://www.w3.org/2003/05/soap-envelope";
        private static readonly XNamespace Tds = "http://www.onvif.org/ver10/device/wsdl";
        private static readonly XNamespace Trt = "http://www.onvif.org/ver10/media/wsdl";
        private static readonly XNamespace Tt = "http://www.onvif.org/ver10/schema";

        /// <summary>Keeps what the request writes, as the request stream of an HTTP request would.</summary>
        private sealed class CapturingWebRequest : WebRequest
        {
            /// <summary>
            /// Collects the bytes of every request stream handed out.
            /// </summary>
            public readonly MemoryStream Body = new MemoryStream();

            /// <summary>
            /// Each call returns a new wrapper; what is written to it reaches Body only when the
            /// wrapper is disposed.
            /// </summary>
            public override Stream GetRequestStream() => new NonClosingStream(Body);

            /// <summary>
            /// A separate MemoryStream, so disposing it leaves Body open and readable after the
            /// request is written.
            /// </summary>
            private sealed class NonClosingStream : MemoryStream
            {
                private readonly MemoryStream _target;
                /// <summary>
                /// Set after the first copy, so a repeated Dispose does not append the bytes a
                /// second time.
                /// </summary>
                private bool _copied;

                public NonClosingStream(MemoryStream target) { _target = target; }

                protected override void Dispose(bool disposing)
                {
                    // Copies only on an explicit dispose, not from a finalizer.
                    if (disposing && !_copied)
                    {
                        _copied = true;
                        var bytes = ToArray();
                        _target.Write(bytes, 0, bytes.Length);
                    }

                    // The base dispose runs after the bytes have been copied.
                    base.Dispose(disposing);
                }
            }
        }

        private static XDocument WriteRequest<T>(string action, T request)
        {
            var webRequest = new CapturingWebRequest();
            // The request is written for SOAP 1.2 to a local device service URI; the final
            // argument is null.
            webRequest.PrepareRequest(action, request, new Uri("http://127.0.0.1/onvif/device_service"), MessageVersion.Soap12, null);
            // Decoded as UTF-8 and parsed, so a body that is not well-formed XML fails here.
            return XDocument.Parse(Encoding.UTF8.GetString(webRequest.Body.ToArray()));
        }

        /// <summary>
        /// Declares the s, tt, trt and tptz prefixes, so each test body can use them without
        /// declaring them.
        /// </summary>
        private static string Envelope(string body) =>
            "<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:tt=\"http://www.onvif.org/ver10/schema\" " +
            "xmlns:trt=\"http://www.onvif.org/ver10/media/wsdl\" xmlns:tptz=\"http://www.onvif.org/ver20/ptz/wsdl\"><s:Body>" + body + "</s:Body></s:Envelope>";

        [Fact]
        public void Request_is_the_operation_element_with_its_parts_in_the_ONVIF_namespaces()
        {
            var document = WriteRequest("http://www.onvif.org/ver10/device/wsdl/SetRelayOutputState",
                new DeviceMessages.SetRelayOutputStateRequest("Relay1", RelayLogicalState.active));

            // The body must hold exactly one element, the operation itself.
            var operation = document.Root.Element(Soap12 + "Body").Elements().Single();
            Assert.Equal(Tds + "SetRelayOutputState", operation.Name);
            Assert.Equal("Relay1", operation.Element(Tds + "RelayOutputToken").Value);
            // The enum value RelayLogicalState.active is written as its name.
            Assert.Equal("active", operation.Element(Tds + "LogicalState").Value);
        }

        [Fact]
        public void Nested_schema_types_are_written_in_the_tt_namespace()
        {
            var document = WriteRequest("http://www.onvif.org/ver10/media/wsdl/GetStreamUri",
                new MediaMessages.GetStreamUriRequest(new StreamSetup { Stream = StreamType.RTPUnicast, Transport = new Transport { Protocol = TransportProtocol.RTSP } }, "Profile_1"));

            var operation = document.Root.Element(Soap12 + "Body").Element(Trt + "GetStreamUri");
            // StreamType.RTPUnicast is written as "RTP-Unicast", the spelling in the schema.
            Assert.Equal("RTP-Unicast", operation.Element(Trt + "StreamSetup").Element(Tt + "Stream").Value);
            Assert.Equal("RTSP", operation.Element(Trt + "StreamSetup").Element(Tt + "Transport").Element(Tt + "Protocol").Value);
            // ProfileToken is a direct part of the operation, so it is in the trt namespace, while
            // the StreamSetup children are in tt.
            Assert.Equal("Profile_1", operation.Element(Trt + "ProfileToken").Value);
        }

        [Fact]
        public void Response_is_read_into_the_message_contract()
        {
            string xml = Envelope(
                "<trt:GetProfilesResponse><trt:Profiles token=\"Profile_1\" fixed=\"true\"><tt:Name>main</tt:Name>" +
                "<tt:VideoSourceConfiguration token=\"VSC_1\"><tt:Name>src</tt:Name><tt:UseCount>1</tt:UseCount><tt:SourceToken>VS_1</tt:SourceToken></tt:VideoSourceConfiguration>" +
                "<tt:VideoEncoderConfiguration token=\"VEC_1\"><tt:Name>enc</tt:Name><tt:UseCount>1</tt:UseCount><tt:Encoding>H264</tt:Encoding>" +
                "<tt:Resolution><tt:Width>1920</tt:Width><tt:Height>1080</tt:Height></tt:Resolution><tt:Quality>5</tt:Quality></tt:VideoEncoderConfiguration>" +
                "</trt:Profiles></trt:GetProfilesResponse>");

            var response = SoapHelper.DeserializeResponse<MediaMessages.GetProfilesResponse>(xml, MessageVersion.Soap12);

            var profile = Assert.Single(response.Profiles);
            Assert.Equal("Profile_1", profile.token);
            // @fixed is used because fixed is a C# keyword; the attribute text "true" becomes a
            // bool.
            Assert.True(profile.@fixed);
            Assert.Equal("VS_1", profile.VideoSourceConfiguration.SourceToken);
            // The element text "H264" is read into the VideoEncoding enum.
            Assert.Equal(VideoEncoding.H264, profile.VideoEncoderConfiguration.Encoding);
            Assert.Equal(1080, profile.VideoEncoderConfiguration.Resolution.Height);
        }

        [Fact]
        public void Broken_markup_from_a_device_is_repaired_and_read()
        {
            // An element left open and a boolean in capitals: not XML, so the HTML parser closes the
            // element, then the boolean is lowered.
            string xml = Envelope(
                "<tptz:GetNodesResponse><tptz:PTZNode token=\"Node_1\"><tt:Name>ptz</tt:Name>" +
                "<tt:MaximumNumberOfPresets>64</tt:MaximumNumberOfPresets><tt:HomeSupported>TRUE</tt:HomeSupported><tt:Unclosed>" +
                "</tptz:PTZNode></tptz:GetNodesResponse>");

            // The same call as for well-formed replies: the repair happens inside
            // DeserializeResponse.
            var response = SoapHelper.DeserializeResponse<PtzMessages.GetNodesResponse>(xml, MessageVersion.Soap12);

            var node = Assert.Single(response.PTZNode);
            Assert.Equal("Node_1", node.token);
            Assert.Equal(64, node.MaximumNumberOfPresets);
            // True, read from the text "TRUE".
            Assert.True(node.HomeSupported);
        }

        [Fact]
        public void A_fault_reply_is_thrown_with_its_code()
        {
            // A SOAP 1.2 fault whose subcode is ter:NotAuthorized.
            string xml = "<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:ter=\"http://www.onvif.org/ver10/error\"><s:Body><s:Fault>" +
                         "<s:Code><s:Value>s:Sender</s:Value><s:Subcode><s:Value>ter:NotAuthorized</s:Value></s:Subcode></s:Code>" +
                         "<s:Reason><s:Text xml:lang=\"en\">Sender not authorized</s:Text></s:Reason></s:Fault></s:Body></s:Envelope>";

            // A fault reply is thrown as OnvifFaultException, not returned as a response.
            var exception = Assert.Throws<OnvifFaultException>(() => SoapHelper.DeserializeResponse<MediaMessages.GetProfilesResponse>(xml, MessageVersion.Soap12));

            // The exception's Code is expected to be recognised as an authorisation failure.
            Assert.True(MessageFaultHelper.IsUnauthorized(exception.Code));
        }
    }
}
