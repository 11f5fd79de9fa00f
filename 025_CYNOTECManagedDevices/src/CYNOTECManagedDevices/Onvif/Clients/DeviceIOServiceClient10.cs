/*
 * Wraps the ONVIF DeviceIO version 1.0 operations as synchronous, typed calls built on
 * ServiceClient. Each public method passes three things to the inherited generic Execute: one SOAP
 * action URI, its request message contract and the caller's cancellation token. It then returns
 * the typed response that Execute yields. The class adds no fields, so the calls are independent
 * and can be made in any order once the object exists. The constructor fixes the envelope format
 * before any call is made.
 */
using System.Threading;
using System.ServiceModel.Channels;
using Wcf.MessageContracts.Onvif.Ver10.DeviceIO;

namespace CYNOTECManagedDevices.Onvif.Clients
{
  /// <summary>
  /// WCF client proxy for DeviceIO v10 service.
  /// </summary>
  internal class DeviceIOServiceClient10 : ServiceClient
  {
    #region Constructors

    /// <summary>
    /// Passing MessageVersion.Soap12 makes WCF build SOAP 1.2 envelopes with WS-Addressing 1.0
    /// headers, so each action URI below travels as the addressing Action header. Choosing a SOAP
    /// 1.1 version would change the envelope namespace the device receives.
    /// </summary>
    public DeviceIOServiceClient10()
      : base(MessageVersion.Soap12)
    { }

    #endregion

    #region Methods

    /// <summary>
    /// The two generic arguments tell Execute which contract to serialize and which type to read
    /// the reply into. The type pair and the action string must name the same operation, because
    /// the action is what identifies the operation to the service.
    /// </summary>
    public GetServiceCapabilitiesResponse GetServiceCapabilities(GetServiceCapabilitiesRequest request, CancellationToken cancellationToken)
    {
      // Every action URI in this class is the DeviceIO version 1.0 WSDL namespace followed by an
      // operation name, here GetServiceCapabilities.
      return Execute<GetServiceCapabilitiesRequest, GetServiceCapabilitiesResponse>("http://www.onvif.org/ver10/deviceio/wsdl/GetServiceCapabilities", request, cancellationToken);
    }

    /// <summary>
    /// The request and response types come from the Ver10 DeviceIO contract namespace imported
    /// above. Types with the same names in other ONVIF namespaces are different classes, and this
    /// method will not accept them.
    /// </summary>
    public GetRelayOutputOptionsResponse GetRelayOutputOptions(GetRelayOutputOptionsRequest request, CancellationToken cancellationToken)
    {
      // The cancellation token goes to Execute unchanged, and this method makes no cancellation
      // check of its own.
      return Execute<GetRelayOutputOptionsRequest, GetRelayOutputOptionsResponse>("http://www.onvif.org/ver10/deviceio/wsdl/GetRelayOutputOptions", request, cancellationToken);
    }

    /// <summary>
    /// GetAudioSources, GetAudioOutputs, GetVideoSources and GetVideoOutputs share this one-line
    /// shape. The request object is handed on as given, so the caller must fill in any fields the
    /// operation needs.
    /// </summary>
    public GetAudioSourcesResponse GetAudioSources(GetAudioSourcesRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetAudioSourcesRequest, GetAudioSourcesResponse>("http://www.onvif.org/ver10/deviceio/wsdl/GetAudioSources", request, cancellationToken);
    }

    public GetAudioOutputsResponse GetAudioOutputs(GetAudioOutputsRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetAudioOutputsRequest, GetAudioOutputsResponse>("http://www.onvif.org/ver10/deviceio/wsdl/GetAudioOutputs", request, cancellationToken);
    }

    public GetVideoSourcesResponse GetVideoSources(GetVideoSourcesRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetVideoSourcesRequest, GetVideoSourcesResponse>("http://www.onvif.org/ver10/deviceio/wsdl/GetVideoSources", request, cancellationToken);
    }

    public GetVideoOutputsResponse GetVideoOutputs(GetVideoOutputsRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetVideoOutputsRequest, GetVideoOutputsResponse>("http://www.onvif.org/ver10/deviceio/wsdl/GetVideoOutputs", request, cancellationToken);
    }

    /// <summary>
    /// The configuration getters and setters come in pairs for video source, video output, audio
    /// source and audio output. A Set call sends a configuration contract, which a caller can build
    /// by reading the current one with the matching Get call here.
    /// </summary>
    public GetVideoSourceConfigurationResponse GetVideoSourceConfiguration(GetVideoSourceConfigurationRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetVideoSourceConfigurationRequest, GetVideoSourceConfigurationResponse>("http://www.onvif.org/ver10/deviceio/wsdl/GetVideoSourceConfiguration", request, cancellationToken);
    }

    public GetVideoOutputConfigurationResponse GetVideoOutputConfiguration(GetVideoOutputConfigurationRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetVideoOutputConfigurationRequest, GetVideoOutputConfigurationResponse>("http://www.onvif.org/ver10/deviceio/wsdl/GetVideoOutputConfiguration", request, cancellationToken);
    }

    public GetAudioSourceConfigurationResponse GetAudioSourceConfiguration(GetAudioSourceConfigurationRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetAudioSourceConfigurationRequest, GetAudioSourceConfigurationResponse>("http://www.onvif.org/ver10/deviceio/wsdl/GetAudioSourceConfiguration", request, cancellationToken);
    }

    public GetAudioOutputConfigurationResponse GetAudioOutputConfiguration(GetAudioOutputConfigurationRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetAudioOutputConfigurationRequest, GetAudioOutputConfigurationResponse>("http://www.onvif.org/ver10/deviceio/wsdl/GetAudioOutputConfiguration", request, cancellationToken);
    }

    /// <summary>
    /// Like every method in this class, this setter returns the response contract it receives
    /// rather than void, so every operation has the same signature shape.
    /// </summary>
    public SetVideoSourceConfigurationResponse SetVideoSourceConfiguration(SetVideoSourceConfigurationRequest request, CancellationToken cancellationToken)
    {
      return Execute<SetVideoSourceConfigurationRequest, SetVideoSourceConfigurationResponse>("http://www.onvif.org/ver10/deviceio/wsdl/SetVideoSourceConfiguration", request, cancellationToken);
    }

    public SetVideoOutputConfigurationResponse SetVideoOutputConfiguration(SetVideoOutputConfigurationRequest request, CancellationToken cancellationToken)
    {
      return Execute<SetVideoOutputConfigurationRequest, SetVideoOutputConfigurationResponse>("http://www.onvif.org/ver10/deviceio/wsdl/SetVideoOutputConfiguration", request, cancellationToken);
    }

    public SetAudioSourceConfigurationResponse SetAudioSourceConfiguration(SetAudioSourceConfigurationRequest request, CancellationToken cancellationToken)
    {
      return Execute<SetAudioSourceConfigurationRequest, SetAudioSourceConfigurationResponse>("http://www.onvif.org/ver10/deviceio/wsdl/SetAudioSourceConfiguration", request, cancellationToken);
    }

    public SetAudioOutputConfigurationResponse SetAudioOutputConfiguration(SetAudioOutputConfigurationRequest request, CancellationToken cancellationToken)
    {
      return Execute<SetAudioOutputConfigurationRequest, SetAudioOutputConfigurationResponse>("http://www.onvif.org/ver10/deviceio/wsdl/SetAudioOutputConfiguration", request, cancellationToken);
    }

    /// <summary>
    /// In ONVIF, the configuration-options operations report the values a device accepts for the
    /// matching configuration. A caller can check them before the corresponding Set call.
    /// </summary>
    public GetVideoSourceConfigurationOptionsResponse GetVideoSourceConfigurationOptions(GetVideoSourceConfigurationOptionsRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetVideoSourceConfigurationOptionsRequest, GetVideoSourceConfigurationOptionsResponse>("http://www.onvif.org/ver10/deviceio/wsdl/GetVideoSourceConfigurationOptions", request, cancellationToken);
    }

    public GetVideoOutputConfigurationOptionsResponse GetVideoOutputConfigurationOptions(GetVideoOutputConfigurationOptionsRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetVideoOutputConfigurationOptionsRequest, GetVideoOutputConfigurationOptionsResponse>("http://www.onvif.org/ver10/deviceio/wsdl/GetVideoOutputConfigurationOptions", request, cancellationToken);
    }

    public GetAudioSourceConfigurationOptionsResponse GetAudioSourceConfigurationOptions(GetAudioSourceConfigurationOptionsRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetAudioSourceConfigurationOptionsRequest, GetAudioSourceConfigurationOptionsResponse>("http://www.onvif.org/ver10/deviceio/wsdl/GetAudioSourceConfigurationOptions", request, cancellationToken);
    }

    public GetAudioOutputConfigurationOptionsResponse GetAudioOutputConfigurationOptions(GetAudioOutputConfigurationOptionsRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetAudioOutputConfigurationOptionsRequest, GetAudioOutputConfigurationOptionsResponse>("http://www.onvif.org/ver10/deviceio/wsdl/GetAudioOutputConfigurationOptions", request, cancellationToken);
    }

    /// <summary>
    /// GetRelayOutputs, SetRelayOutputSettings and SetRelayOutputState cover relay outputs. The
    /// options for them come from GetRelayOutputOptions earlier in this class.
    /// </summary>
    public GetRelayOutputsResponse GetRelayOutputs(GetRelayOutputsRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetRelayOutputsRequest, GetRelayOutputsResponse>("http://www.onvif.org/ver10/deviceio/wsdl/GetRelayOutputs", request, cancellationToken);
    }

    public SetRelayOutputSettingsResponse SetRelayOutputSettings(SetRelayOutputSettingsRequest request, CancellationToken cancellationToken)
    {
      return Execute<SetRelayOutputSettingsRequest, SetRelayOutputSettingsResponse>("http://www.onvif.org/ver10/deviceio/wsdl/SetRelayOutputSettings", request, cancellationToken);
    }

    /// <summary>
    /// Changing the relay state is a separate operation from changing its settings. Each one has
    /// its own action URI and contract pair.
    /// </summary>
    public SetRelayOutputStateResponse SetRelayOutputState(SetRelayOutputStateRequest request, CancellationToken cancellationToken)
    {
      return Execute<SetRelayOutputStateRequest, SetRelayOutputStateResponse>("http://www.onvif.org/ver10/deviceio/wsdl/SetRelayOutputState", request, cancellationToken);
    }

    /// <summary>
    /// Digital inputs have a read call, an options call and a configurations setter. The setter's
    /// name is plural and carries its own contract pair.
    /// </summary>
    public GetDigitalInputsResponse GetDigitalInputs(GetDigitalInputsRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetDigitalInputsRequest, GetDigitalInputsResponse>("http://www.onvif.org/ver10/deviceio/wsdl/GetDigitalInputs", request, cancellationToken);
    }

    public GetDigitalInputConfigurationOptionsResponse GetDigitalInputConfigurationOptions(GetDigitalInputConfigurationOptionsRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetDigitalInputConfigurationOptionsRequest, GetDigitalInputConfigurationOptionsResponse>("http://www.onvif.org/ver10/deviceio/wsdl/GetDigitalInputConfigurationOptions", request, cancellationToken);
    }

    public SetDigitalInputConfigurationsResponse SetDigitalInputConfigurations(SetDigitalInputConfigurationsRequest request, CancellationToken cancellationToken)
    {
      return Execute<SetDigitalInputConfigurationsRequest, SetDigitalInputConfigurationsResponse>("http://www.onvif.org/ver10/deviceio/wsdl/SetDigitalInputConfigurations", request, cancellationToken);
    }

    /// <summary>
    /// The serial-port group has four calls: GetSerialPorts lists the ports, and the next three
    /// methods read, write and query options for one port's configuration.
    /// </summary>
    public GetSerialPortsResponse GetSerialPorts(GetSerialPortsRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetSerialPortsRequest, GetSerialPortsResponse>("http://www.onvif.org/ver10/deviceio/wsdl/GetSerialPorts", request, cancellationToken);
    }

    public GetSerialPortConfigurationResponse GetSerialPortConfiguration(GetSerialPortConfigurationRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetSerialPortConfigurationRequest, GetSerialPortConfigurationResponse>("http://www.onvif.org/ver10/deviceio/wsdl/GetSerialPortConfigurations", request, cancellationToken);
    }

    public SetSerialPortConfigurationResponse SetSerialPortConfiguration(SetSerialPortConfigurationRequest request, CancellationToken cancellationToken)
    {
      return Execute<SetSerialPortConfigurationRequest, SetSerialPortConfigurationResponse>("http://www.onvif.org/ver10/deviceio/wsdl/SetSerialPortConfiguration", request, cancellationToken);
    }

    public GetSerialPortConfigurationOptionsResponse GetSerialPortConfigurationOptions(GetSerialPortConfigurationOptionsRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetSerialPortConfigurationOptionsRequest, GetSerialPortConfigurationOptionsResponse>("http://www.onvif.org/ver10/deviceio/wsdl/GetSerialPortConfigurationOptions", request, cancellationToken);
    }

    /// <summary>
    /// SendReceiveSerialCommand is the only operation here that exchanges data through a
    /// device-attached port rather than reading or writing settings. Any reply data arrives in the
    /// response contract.
    /// </summary>
    public SendReceiveSerialCommandResponse SendReceiveSerialCommand(SendReceiveSerialCommandRequest request, CancellationToken cancellationToken)
    {
      return Execute<SendReceiveSerialCommandRequest, SendReceiveSerialCommandResponse>("http://www.onvif.org/ver10/deviceio/wsdl/SendReceiveSerialCommand", request, cancellationToken);
    }

    #endregion
  }
}
