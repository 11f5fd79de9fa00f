/*
 * Exposes the ONVIF Imaging version 1.0 operations as synchronous, typed calls. Each method hands
 * a SOAP action URI, its Ver10 Imaging request contract and the cancellation token to the
 * inherited Execute, then returns the typed response. No fields are added, so calls are
 * independent of one another, and the constructor only selects SOAP 1.2 messaging for the base
 * class.
 */
using System.Threading;
using System.ServiceModel.Channels;
using Wcf.MessageContracts.Onvif.Ver10.Imaging;

namespace CYNOTECManagedDevices.Onvif.Clients
{
  /// <summary>
  /// WCF client proxy for Imaging v10 service.
  /// </summary>
  internal class ImagingServiceClient10 : ServiceClient
  {
    #region Constructors

    public ImagingServiceClient10()
      : base(MessageVersion.Soap12)
    { }

    #endregion

    #region Methods

    public GetImagingSettingsResponse GetImagingSettings(GetImagingSettingsRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetImagingSettingsRequest, GetImagingSettingsResponse>("http://www.onvif.org/ver10/imaging/wsdl/GetImagingSettings", request, cancellationToken);
    }

    public SetImagingSettingsResponse SetImagingSettings(SetImagingSettingsRequest request, CancellationToken cancellationToken)
    {
      return Execute<SetImagingSettingsRequest, SetImagingSettingsResponse>("http://www.onvif.org/ver10/imaging/wsdl/SetImagingSettings", request, cancellationToken);
    }

    public GetOptionsResponse GetOptions(GetOptionsRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetOptionsRequest, GetOptionsResponse>("http://www.onvif.org/ver10/imaging/wsdl/GetOptions", request, cancellationToken);
    }

    /// <summary>
    /// Move and Stop pair up: in ONVIF imaging, Move starts a focus movement and Stop halts it.
    /// </summary>
    public MoveResponse Move(MoveRequest request, CancellationToken cancellationToken)
    {
      return Execute<MoveRequest, MoveResponse>("http://www.onvif.org/ver10/imaging/wsdl/Move", request, cancellationToken);
    }

    public GetMoveOptionsResponse GetMoveOptions(GetMoveOptionsRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetMoveOptionsRequest, GetMoveOptionsResponse>("http://www.onvif.org/ver10/imaging/wsdl/GetMoveOptions", request, cancellationToken);
    }

    /// <summary>
    /// The action URI sent here ends in FocusStop, not Stop, so the device receives the focus-stop
    /// operation. Only the method name and the contract types say Stop.
    /// </summary>
    public StopResponse Stop(StopRequest request, CancellationToken cancellationToken)
    {
      return Execute<StopRequest, StopResponse>("http://www.onvif.org/ver10/imaging/wsdl/FocusStop", request, cancellationToken);
    }

    public GetStatusResponse GetStatus(GetStatusRequest request, CancellationToken cancellationToken)
    {
      return Execute<GetStatusRequest, GetStatusResponse>("http://www.onvif.org/ver10/imaging/wsdl/GetStatus", request, cancellationToken);
    }

    #endregion
  }
}
