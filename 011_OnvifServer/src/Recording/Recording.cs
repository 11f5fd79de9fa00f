// ONVIF service and data contracts of this namespace that 011 uses (the svcutil/xsd output is not in the
// repository): message contracts with the operation's wrapper element, data types with the element and
// attribute names and namespaces of the ONVIF schemas; operations the server does not offer have empty
// messages.
using System.ServiceModel;
using System.Xml.Serialization;

namespace OnvifServer.Recording
{
    /// <summary>
    /// Declares no members, so implementing it adds no operations to a class; its name and
    /// namespace are all it contributes.
    /// </summary>
    public interface RecordingPort { }

    /// <summary>
    /// Wrapped with no body members, this request is just an empty GetServiceCapabilities element
    /// in the recording wsdl namespace; any children a client sends inside it have no member to
    /// bind to.
    /// </summary>
    [MessageContract(WrapperName = "GetServiceCapabilities", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class GetServiceCapabilitiesRequest { }

    /// <summary>
    /// The response wrapper is the request wrapper's name plus Response, the pattern every pair in
    /// this file follows, and it holds exactly one body member.
    /// </summary>
    [MessageContract(WrapperName = "GetServiceCapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class GetServiceCapabilitiesResponse
    {
        /// <summary>
        /// Written as a Capabilities child in the recording wsdl namespace at position 0; because
        /// the Capabilities type is empty, a non-null value produces an element with no attributes
        /// or children.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/recording/wsdl", Order = 0)]
        public Capabilities Capabilities;

        /// <summary>
        /// Stated explicitly because declaring the one-argument constructor below would otherwise
        /// remove the implicit parameterless one, which code that creates an empty response and
        /// fills the field later needs.
        /// </summary>
        public GetServiceCapabilitiesResponse()
        {
        }

        public GetServiceCapabilitiesResponse(Capabilities Capabilities)
        {
            // The parameter shadows the field of the same name, so without this. the line would
            // assign the parameter to itself and leave the field null.
            this.Capabilities = Capabilities;
        }
    }

    /// <summary>
    /// GetRecordings takes no arguments, so the empty wrapper element is the whole request body.
    /// </summary>
    [MessageContract(WrapperName = "GetRecordings", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class GetRecordingsRequest { }

    /// <summary>
    /// Carries the recording list as repeated items directly under the GetRecordingsResponse
    /// wrapper.
    /// </summary>
    [MessageContract(WrapperName = "GetRecordingsResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class GetRecordingsResponse
    {
        /// <summary>
        /// XmlElement with a name on an array flattens it: each entry becomes its own RecordingItem
        /// element with no enclosing array element, so an array of two tokens yields two sibling
        /// RecordingItem elements and an empty array yields none.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/recording/wsdl", Order = 0)]
        [XmlElement("RecordingItem")]
        public GetRecordingsResponseItem[] RecordingItem;

        public GetRecordingsResponse()
        {
        }

        public GetRecordingsResponse(GetRecordingsResponseItem[] RecordingItem)
        {
            // Keeps a reference to the caller's array rather than a copy, so changes made to that
            // array before serialization appear in the response.
            this.RecordingItem = RecordingItem;
        }
    }

    /// <summary>
    /// Shares its class name with the Capabilities types of the replay and search namespaces, but
    /// the XmlType namespace keeps this one in the recording wsdl namespace, so the three are
    /// separate types both on the wire and in C#.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/recording/wsdl")]
    public class Capabilities { }

    /// <summary>
    /// This and every following pair through StopExportRecordedData consist of wrapper names alone;
    /// neither side holds a body member, so a response built from them is an empty wrapper element.
    /// </summary>
    [MessageContract(WrapperName = "CreateRecordingJob", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class CreateRecordingJobRequest { }

    [MessageContract(WrapperName = "CreateRecordingJobResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class CreateRecordingJobResponse { }

    [MessageContract(WrapperName = "CreateRecording", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class CreateRecordingRequest { }

    [MessageContract(WrapperName = "CreateRecordingResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class CreateRecordingResponse { }

    [MessageContract(WrapperName = "CreateTrack", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class CreateTrackRequest { }

    [MessageContract(WrapperName = "CreateTrackResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class CreateTrackResponse { }

    [MessageContract(WrapperName = "DeleteRecordingJob", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class DeleteRecordingJobRequest { }

    [MessageContract(WrapperName = "DeleteRecordingJobResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class DeleteRecordingJobResponse { }

    [MessageContract(WrapperName = "DeleteRecording", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class DeleteRecordingRequest { }

    [MessageContract(WrapperName = "DeleteRecordingResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class DeleteRecordingResponse { }

    [MessageContract(WrapperName = "DeleteTrack", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class DeleteTrackRequest { }

    [MessageContract(WrapperName = "DeleteTrackResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class DeleteTrackResponse { }

    /// <summary>
    /// The export messages have the same empty shape as the others: the export request, its state
    /// query and the stop request carry no parameters into the object.
    /// </summary>
    [MessageContract(WrapperName = "ExportRecordedData", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class ExportRecordedDataRequest { }

    [MessageContract(WrapperName = "ExportRecordedDataResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class ExportRecordedDataResponse { }

    [MessageContract(WrapperName = "GetExportRecordedDataState", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class GetExportRecordedDataStateRequest { }

    [MessageContract(WrapperName = "GetExportRecordedDataStateResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class GetExportRecordedDataStateResponse { }

    [MessageContract(WrapperName = "GetRecordingConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class GetRecordingConfigurationRequest { }

    [MessageContract(WrapperName = "GetRecordingConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class GetRecordingConfigurationResponse { }

    [MessageContract(WrapperName = "GetRecordingJobConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class GetRecordingJobConfigurationRequest { }

    [MessageContract(WrapperName = "GetRecordingJobConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class GetRecordingJobConfigurationResponse { }

    [MessageContract(WrapperName = "GetRecordingJobState", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class GetRecordingJobStateRequest { }

    [MessageContract(WrapperName = "GetRecordingJobStateResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class GetRecordingJobStateResponse { }

    [MessageContract(WrapperName = "GetRecordingJobs", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class GetRecordingJobsRequest { }

    [MessageContract(WrapperName = "GetRecordingJobsResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class GetRecordingJobsResponse { }

    [MessageContract(WrapperName = "GetRecordingOptions", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class GetRecordingOptionsRequest { }

    [MessageContract(WrapperName = "GetRecordingOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class GetRecordingOptionsResponse { }

    [MessageContract(WrapperName = "GetTrackConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class GetTrackConfigurationRequest { }

    [MessageContract(WrapperName = "GetTrackConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class GetTrackConfigurationResponse { }

    /// <summary>
    /// SetRecordingConfiguration and the other Set messages hold no configuration fields, so a
    /// value sent with them has nowhere to be stored in these objects.
    /// </summary>
    [MessageContract(WrapperName = "SetRecordingConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class SetRecordingConfigurationRequest { }

    [MessageContract(WrapperName = "SetRecordingConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class SetRecordingConfigurationResponse { }

    [MessageContract(WrapperName = "SetRecordingJobConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class SetRecordingJobConfigurationRequest { }

    [MessageContract(WrapperName = "SetRecordingJobConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class SetRecordingJobConfigurationResponse { }

    [MessageContract(WrapperName = "SetRecordingJobMode", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class SetRecordingJobModeRequest { }

    [MessageContract(WrapperName = "SetRecordingJobModeResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class SetRecordingJobModeResponse { }

    [MessageContract(WrapperName = "SetTrackConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class SetTrackConfigurationRequest { }

    [MessageContract(WrapperName = "SetTrackConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class SetTrackConfigurationResponse { }

    [MessageContract(WrapperName = "StopExportRecordedData", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class StopExportRecordedDataRequest { }

    [MessageContract(WrapperName = "StopExportRecordedDataResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public class StopExportRecordedDataResponse { }

    /// <summary>
    /// Unlike the message wrappers, this item type sits in the ONVIF schema namespace, so its child
    /// element is qualified with that namespace rather than the recording wsdl one.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class GetRecordingsResponseItem
    {
        /// <summary>
        /// The only member, written as a RecordingToken element; a null string is left out of the
        /// item entirely rather than written as an empty element.
        /// </summary>
        [XmlElement(Order = 0)]
        public string RecordingToken;
    }
}
