// ONVIF service and data contracts of this namespace that 011 uses (the svcutil/xsd output is not in the
// repository): message contracts with the operation's wrapper element, data types with the element and
// attribute names and namespaces of the ONVIF schemas; operations the server does not offer have empty
// messages.
using System.ServiceModel;
using System.Xml.Serialization;

namespace OnvifServer.DeviceIo
{
    public interface DeviceIOPort { }

    [MessageContract(WrapperName = "GetVideoSources", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetVideoSourcesRequest { }

    [MessageContract(WrapperName = "GetVideoSourcesResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetVideoSourcesResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl", Order = 0)]
        [XmlElement("Token")]
        public string[] Token;

        public GetVideoSourcesResponse()
        {
        }

        public GetVideoSourcesResponse(string[] Token)
        {
            this.Token = Token;
        }
    }

    [MessageContract(WrapperName = "GetAudioSources", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetAudioSourcesRequest { }

    [MessageContract(WrapperName = "GetAudioSourcesResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetAudioSourcesResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl", Order = 0)]
        [XmlElement("Token")]
        public string[] Token;

        public GetAudioSourcesResponse()
        {
        }

        public GetAudioSourcesResponse(string[] Token)
        {
            this.Token = Token;
        }
    }

    [MessageContract(WrapperName = "GetAudioOutputs", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetAudioOutputsRequest { }

    [MessageContract(WrapperName = "GetAudioOutputsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetAudioOutputsResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl", Order = 0)]
        [XmlElement("Token")]
        public string[] Token;

        public GetAudioOutputsResponse()
        {
        }

        public GetAudioOutputsResponse(string[] Token)
        {
            this.Token = Token;
        }
    }

    [MessageContract(WrapperName = "GetRelayOutputs", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetRelayOutputsRequest { }

    [MessageContract(WrapperName = "GetRelayOutputsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetRelayOutputsResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl", Order = 0)]
        [XmlElement("RelayOutputs")]
        public RelayOutput[] RelayOutputs;

        public GetRelayOutputsResponse()
        {
        }

        public GetRelayOutputsResponse(RelayOutput[] RelayOutputs)
        {
            this.RelayOutputs = RelayOutputs;
        }
    }

    [MessageContract(WrapperName = "GetDigitalInputs", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetDigitalInputsRequest { }

    [MessageContract(WrapperName = "GetDigitalInputsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetDigitalInputsResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl", Order = 0)]
        [XmlElement("DigitalInputs")]
        public DigitalInput[] DigitalInputs;

        public GetDigitalInputsResponse()
        {
        }

        public GetDigitalInputsResponse(DigitalInput[] DigitalInputs)
        {
            this.DigitalInputs = DigitalInputs;
        }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl")]
    public class Capabilities
    {
        [XmlAttribute]
        public int VideoSources;

        [XmlAttribute]
        public int VideoOutputs;

        [XmlAttribute]
        public int AudioSources;

        [XmlAttribute]
        public int AudioOutputs;

        [XmlAttribute]
        public int RelayOutputs;

        [XmlAttribute]
        public int SerialPorts;

        [XmlAttribute]
        public int DigitalInputs;
    }

    [MessageContract(WrapperName = "GetAudioOutputConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetAudioOutputConfigurationOptionsRequest { }

    [MessageContract(WrapperName = "GetAudioOutputConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetAudioOutputConfigurationOptionsResponse { }

    [MessageContract(WrapperName = "GetAudioOutputConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetAudioOutputConfigurationRequest { }

    [MessageContract(WrapperName = "GetAudioOutputConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetAudioOutputConfigurationResponse { }

    [MessageContract(WrapperName = "GetAudioSourceConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetAudioSourceConfigurationOptionsRequest { }

    [MessageContract(WrapperName = "GetAudioSourceConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetAudioSourceConfigurationOptionsResponse { }

    [MessageContract(WrapperName = "GetAudioSourceConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetAudioSourceConfigurationRequest { }

    [MessageContract(WrapperName = "GetAudioSourceConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetAudioSourceConfigurationResponse { }

    [MessageContract(WrapperName = "GetRelayOutputOptions", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetRelayOutputOptionsRequest { }

    [MessageContract(WrapperName = "GetRelayOutputOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetRelayOutputOptionsResponse { }

    [MessageContract(WrapperName = "GetSerialPorts", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetSerialPortsRequest { }

    [MessageContract(WrapperName = "GetSerialPortsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetSerialPortsResponse { }

    [MessageContract(WrapperName = "GetVideoOutputConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetVideoOutputConfigurationOptionsRequest { }

    [MessageContract(WrapperName = "GetVideoOutputConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetVideoOutputConfigurationOptionsResponse { }

    [MessageContract(WrapperName = "GetVideoOutputConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetVideoOutputConfigurationRequest { }

    [MessageContract(WrapperName = "GetVideoOutputConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetVideoOutputConfigurationResponse { }

    [MessageContract(WrapperName = "GetVideoOutputs", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetVideoOutputsRequest { }

    [MessageContract(WrapperName = "GetVideoOutputsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetVideoOutputsResponse { }

    [MessageContract(WrapperName = "GetVideoSourceConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetVideoSourceConfigurationOptionsRequest { }

    [MessageContract(WrapperName = "GetVideoSourceConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetVideoSourceConfigurationOptionsResponse { }

    [MessageContract(WrapperName = "GetVideoSourceConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetVideoSourceConfigurationRequest { }

    [MessageContract(WrapperName = "GetVideoSourceConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class GetVideoSourceConfigurationResponse { }

    [MessageContract(WrapperName = "SetAudioOutputConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class SetAudioOutputConfigurationRequest { }

    [MessageContract(WrapperName = "SetAudioOutputConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class SetAudioOutputConfigurationResponse { }

    [MessageContract(WrapperName = "SetAudioSourceConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class SetAudioSourceConfigurationRequest { }

    [MessageContract(WrapperName = "SetAudioSourceConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class SetAudioSourceConfigurationResponse { }

    [MessageContract(WrapperName = "SetDigitalInputConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class SetDigitalInputConfigurationsRequest { }

    [MessageContract(WrapperName = "SetDigitalInputConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class SetDigitalInputConfigurationsResponse { }

    [MessageContract(WrapperName = "SetRelayOutputState", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class SetRelayOutputStateRequest { }

    [MessageContract(WrapperName = "SetRelayOutputStateResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class SetRelayOutputStateResponse { }

    [MessageContract(WrapperName = "SetVideoOutputConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class SetVideoOutputConfigurationRequest { }

    [MessageContract(WrapperName = "SetVideoOutputConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class SetVideoOutputConfigurationResponse { }

    [MessageContract(WrapperName = "SetVideoSourceConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class SetVideoSourceConfigurationRequest { }

    [MessageContract(WrapperName = "SetVideoSourceConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public class SetVideoSourceConfigurationResponse { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RelayOutput
    {
        [XmlAttribute]
        public string token;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class DigitalInput
    {
        [XmlAttribute]
        public string token;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AudioOutputConfiguration { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AudioOutputConfigurationOptions { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AudioSourceConfiguration { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AudioSourceConfigurationOptions { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class DigitalInputConfigurationOptions { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RelayLogicalState { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RelayOutputOptions { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SerialData { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SerialPort { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SerialPortConfiguration { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SerialPortConfigurationOptions { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoOutput { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoOutputConfiguration { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoOutputConfigurationOptions { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoSourceConfiguration { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoSourceConfigurationOptions { }
}
