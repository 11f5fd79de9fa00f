/*
 * Exposes the ONVIF Imaging version 2.0 operations as synchronous, typed calls. It follows the
 * version 1.0 client but uses Ver20 contracts and the ver20 action namespace, and it adds
 * capability and preset operations. Each method passes one SOAP action URI, its request and the
 * cancellation token to the inherited Execute and returns the typed response. The class holds no
 * state, so the calls need no particular order.
 */
using System.Threading;
using System.ServiceModel.Channels;
using Wcf.MessageContracts.Onvif.Ver20.Imaging;

namespace CYNOTECManagedDevices.Onvif.Clients
{
  /// <summary>
  /// WCF client proxy for Imaging v20 service.
  /// </summary>
  internal class ImagingServiceClient20 : ServiceClient
  {
    #region Constructors

    /// <summary>
    /// SOAP 1.2 is chosen here as in the other clients. Both imaging clients can exist side by side
    /// because their contract types live in separate Ver10 and Ver20 namespaces.
    /// </summary>
    public ImagingServiceClient20()
      : base(MessageVersion.Soap12)
    { }

    #endregion

    #region Methods

    /// <summary>
    /// Only this 2.0 client offers GetServiceCapabilities, which a caller can use to learn what the
    /// imaging service supports before making the other calls.
    /// </summary>
    public GetServiceCapabilitiesResponse GetServiceCapabilities(GetServiceCapabilitiesRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetServiceCapabilitiesRequest, GetServiceCapabilitiesResponse>("http://www.onvif.org/ver20/imaging/wsdl/GetServiceCapabilities", request, cancellationToken);
    }

    public GetImagingSettingsResponse GetImagingSettings(GetImagingSettingsRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetImagingSettingsRequest, GetImagingSettingsResponse>("http://www.onvif.org/ver20/imaging/wsdl/GetImagingSettings", request, cancellationToken);
    }

    public SetImagingSettingsResponse SetImagingSettings(SetImagingSettingsRequest request, CancellationToken cancellationToken)
    {
      return Execute<SetImagingSettingsRequest, SetImagingSettingsResponse>("http://www.onvif.org/ver20/imaging/wsdl/SetImagingSettings", request, cancellationToken);
    }

    public GetOptionsResponse GetOptions(GetOptionsRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetOptionsRequest, GetOptionsResponse>("http://www.onvif.org/ver20/imaging/wsdl/GetOptions", request, cancellationToken);
    }

    public MoveResponse Move(MoveRequest request, CancellationToken cancellationToken)
    {
      return Execute<MoveRequest, MoveResponse>("http://www.onvif.org/ver20/imaging/wsdl/Move", request, cancellationToken);
    }

    public GetMoveOptionsResponse GetMoveOptions(GetMoveOptionsRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetMoveOptionsRequest, GetMoveOptionsResponse>("http://www.onvif.org/ver20/imaging/wsdl/GetMoveOptions", request, cancellationToken);
    }

    public StopResponse Stop(StopRequest request, CancellationToken cancellationToken)
    {
      // As in the 1.0 client, Stop sends the FocusStop action, which halts a focus movement
      // started by Move.
      return Execute<StopRequest, StopResponse>("http://www.onvif.org/ver20/imaging/wsdl/FocusStop", request, cancellationToken);
    }

    public GetStatusResponse GetStatus(GetStatusRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetStatusRequest, GetStatusResponse>("http://www.onvif.org/ver20/imaging/wsdl/GetStatus", request, cancellationToken);
    }

    /// <summary>
    /// GetPresets, GetCurrentPreset and SetCurrentPreset work together: list the presets, read
    /// which one is active, then select one by a token taken from that list.
    /// </summary>
    public GetPresetsResponse GetPresets(GetPresetsRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetPresetsRequest, GetPresetsResponse>("http://www.onvif.org/ver20/imaging/wsdl/GetPresets", request, cancellationToken);
    }

    public GetCurrentPresetResponse GetCurrentPreset(GetCurrentPresetRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetCurrentPresetRequest, GetCurrentPresetResponse>("http://www.onvif.org/ver20/imaging/wsdl/GetCurrentPreset", request, cancellationToken);
    }

    public SetCurrentPresetResponse SetCurrentPreset(SetCurrentPresetRequest request, CancellationToken cancellationToken)
    {
      return Execute<SetCurrentPresetRequest, SetCurrentPresetResponse>("http://www.onvif.org/ver20/imaging/wsdl/SetCurrentPreset", request, cancellationToken);
    }

    #endregion
  }
}
