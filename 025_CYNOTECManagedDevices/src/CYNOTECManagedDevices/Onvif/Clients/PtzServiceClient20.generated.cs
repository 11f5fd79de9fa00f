/*
 * Exposes the version 2.0 ONVIF PTZ operations as typed, synchronous methods over ServiceClient,
 * in the same shape as the 1.0 client. A parameterless constructor fixes SOAP 1.2, and each method
 * passes a literal action URI, its request and its cancellation token to the inherited Execute,
 * then returns the result. Beyond the operations the 1.0 client has, this client adds service
 * capabilities, GeoMove, preset tours and a lookup of compatible configurations. The class
 * declares no fields, and it imposes no call order.
 */
#region Namespaces
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Wcf.MessageContracts.Onvif.Ver20.Ptz;
#endregion
namespace CYNOTECManagedDevices.Onvif.Clients
{
   /// <summary>
   /// This is a separate class rather than a subclass of PtzServiceClient10, so the two clients
   /// share no methods and each action URI here is written out in full.
   /// </summary>
   internal class PtzServiceClient20 : ServiceClient
   {
      /// <summary>
      /// The message version is the same as in the 1.0 client; both clients use SOAP 1.2 and differ
      /// only in the contract types and action URIs they pass on.
      /// </summary>
      public PtzServiceClient20()
         : base(MessageVersion.Soap12)
      {
      }
      /// <summary>
      /// This method has no counterpart in the 1.0 client, yet it uses the same single Execute call
      /// as every other operation.
      /// </summary>
      public GetServiceCapabilitiesResponse GetServiceCapabilities(GetServiceCapabilitiesRequest request,
                                                                   System.Threading.CancellationToken cancellationToken)
      {
         // The action URIs here use the ver20 path segment. A URI copied from the 1.0 client would
         // pair a ver10 action with Ver20 request and response types.
         return Execute<GetServiceCapabilitiesRequest, GetServiceCapabilitiesResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/GetServiceCapabilities", request, cancellationToken);
      }
      /// <summary>
      /// From GetNodes through AbsoluteMove, the methods match the 1.0 client name for name. They
      /// differ only in the namespace of their types and the ver20 segment in their action URIs.
      /// </summary>
      public GetNodesResponse GetNodes(GetNodesRequest request,
                                       System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GetNodesRequest, GetNodesResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/GetNodes", request, cancellationToken);
      }
      public GetNodeResponse GetNode(GetNodeRequest request,
                                     System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GetNodeRequest, GetNodeResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/GetNode", request, cancellationToken);
      }
      public GetConfigurationResponse GetConfiguration(GetConfigurationRequest request,
                                                       System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GetConfigurationRequest, GetConfigurationResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/GetConfiguration", request, cancellationToken);
      }
      public GetConfigurationsResponse GetConfigurations(GetConfigurationsRequest request,
                                                         System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GetConfigurationsRequest, GetConfigurationsResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/GetConfigurations", request, cancellationToken);
      }
      /// <summary>
      /// Cancellation is left to Execute: the token is passed straight through, and this method
      /// does no work before or after the call that could observe it.
      /// </summary>
      public SetConfigurationResponse SetConfiguration(SetConfigurationRequest request,
                                                       System.Threading.CancellationToken cancellationToken)
      {
         return Execute<SetConfigurationRequest, SetConfigurationResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/SetConfiguration", request, cancellationToken);
      }
      public GetConfigurationOptionsResponse GetConfigurationOptions(GetConfigurationOptionsRequest request,
                                                                     System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GetConfigurationOptionsRequest, GetConfigurationOptionsResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/GetConfigurationOptions", request, cancellationToken);
      }
      public SendAuxiliaryCommandResponse SendAuxiliaryCommand(SendAuxiliaryCommandRequest request,
                                                               System.Threading.CancellationToken cancellationToken)
      {
         return Execute<SendAuxiliaryCommandRequest, SendAuxiliaryCommandResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/SendAuxiliaryCommand", request, cancellationToken);
      }
      public GetPresetsResponse GetPresets(GetPresetsRequest request,
                                           System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GetPresetsRequest, GetPresetsResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/GetPresets", request, cancellationToken);
      }
      /// <summary>
      /// SetPreset, RemovePreset and GotoPreset each map to one action. Nothing here caches presets
      /// between calls, so the caller must call GetPresets again to see any changes.
      /// </summary>
      public SetPresetResponse SetPreset(SetPresetRequest request,
                                         System.Threading.CancellationToken cancellationToken)
      {
         return Execute<SetPresetRequest, SetPresetResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/SetPreset", request, cancellationToken);
      }
      public RemovePresetResponse RemovePreset(RemovePresetRequest request,
                                               System.Threading.CancellationToken cancellationToken)
      {
         return Execute<RemovePresetRequest, RemovePresetResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/RemovePreset", request, cancellationToken);
      }
      public GotoPresetResponse GotoPreset(GotoPresetRequest request,
                                           System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GotoPresetRequest, GotoPresetResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/GotoPreset", request, cancellationToken);
      }
      public GotoHomePositionResponse GotoHomePosition(GotoHomePositionRequest request,
                                                       System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GotoHomePositionRequest, GotoHomePositionResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/GotoHomePosition", request, cancellationToken);
      }
      public SetHomePositionResponse SetHomePosition(SetHomePositionRequest request,
                                                     System.Threading.CancellationToken cancellationToken)
      {
         return Execute<SetHomePositionRequest, SetHomePositionResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/SetHomePosition", request, cancellationToken);
      }
      /// <summary>
      /// This call blocks until Execute returns, because the response is returned directly rather
      /// than as a task.
      /// </summary>
      public ContinuousMoveResponse ContinuousMove(ContinuousMoveRequest request,
                                                   System.Threading.CancellationToken cancellationToken)
      {
         return Execute<ContinuousMoveRequest, ContinuousMoveResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/ContinuousMove", request, cancellationToken);
      }
      public RelativeMoveResponse RelativeMove(RelativeMoveRequest request,
                                               System.Threading.CancellationToken cancellationToken)
      {
         return Execute<RelativeMoveRequest, RelativeMoveResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/RelativeMove", request, cancellationToken);
      }
      /// <summary>
      /// GetStatus is a plain request and reply through Execute. Polling it, for example while a
      /// ContinuousMove runs, means calling it repeatedly from outside this class.
      /// </summary>
      public GetStatusResponse GetStatus(GetStatusRequest request,
                                         System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GetStatusRequest, GetStatusResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/GetStatus", request, cancellationToken);
      }
      public AbsoluteMoveResponse AbsoluteMove(AbsoluteMoveRequest request,
                                               System.Threading.CancellationToken cancellationToken)
      {
         return Execute<AbsoluteMoveRequest, AbsoluteMoveResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/AbsoluteMove", request, cancellationToken);
      }
      /// <summary>
      /// GeoMove exists only in this client and sits between AbsoluteMove and Stop. It follows the
      /// same single-call pattern with its own request and response types.
      /// </summary>
      public GeoMoveResponse GeoMove(GeoMoveRequest request,
                                     System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GeoMoveRequest, GeoMoveResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/GeoMove", request, cancellationToken);
      }
      /// <summary>
      /// Stop carries no extra logic; it is one more Execute call, so whether it halts motion
      /// started by another method depends only on what its request holds.
      /// </summary>
      public StopResponse Stop(StopRequest request,
                               System.Threading.CancellationToken cancellationToken)
      {
         return Execute<StopRequest, StopResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/Stop", request, cancellationToken);
      }
      /// <summary>
      /// The seven preset tour methods from here to RemovePresetTour exist only in this client.
      /// They are independent calls, and any sequence, such as creating a tour before operating it,
      /// is left to the caller.
      /// </summary>
      public GetPresetToursResponse GetPresetTours(GetPresetToursRequest request,
                                                   System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GetPresetToursRequest, GetPresetToursResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/GetPresetTours", request, cancellationToken);
      }
      public GetPresetTourResponse GetPresetTour(GetPresetTourRequest request,
                                                 System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GetPresetTourRequest, GetPresetTourResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/GetPresetTour", request, cancellationToken);
      }
      public GetPresetTourOptionsResponse GetPresetTourOptions(GetPresetTourOptionsRequest request,
                                                               System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GetPresetTourOptionsRequest, GetPresetTourOptionsResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/GetPresetTourOptions", request, cancellationToken);
      }
      public CreatePresetTourResponse CreatePresetTour(CreatePresetTourRequest request,
                                                       System.Threading.CancellationToken cancellationToken)
      {
         return Execute<CreatePresetTourRequest, CreatePresetTourResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/CreatePresetTour", request, cancellationToken);
      }
      public ModifyPresetTourResponse ModifyPresetTour(ModifyPresetTourRequest request,
                                                       System.Threading.CancellationToken cancellationToken)
      {
         return Execute<ModifyPresetTourRequest, ModifyPresetTourResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/ModifyPresetTour", request, cancellationToken);
      }
      /// <summary>
      /// OperatePresetTour goes through Execute like the others; this class does not track whether
      /// a tour is running.
      /// </summary>
      public OperatePresetTourResponse OperatePresetTour(OperatePresetTourRequest request,
                                                         System.Threading.CancellationToken cancellationToken)
      {
         return Execute<OperatePresetTourRequest, OperatePresetTourResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/OperatePresetTour", request, cancellationToken);
      }
      public RemovePresetTourResponse RemovePresetTour(RemovePresetTourRequest request,
                                                       System.Threading.CancellationToken cancellationToken)
      {
         return Execute<RemovePresetTourRequest, RemovePresetTourResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/RemovePresetTour", request, cancellationToken);
      }
      /// <summary>
      /// This is the last operation of the client. Along with service capabilities, GeoMove and the
      /// preset tours, it is one of the additions that the 1.0 client lacks.
      /// </summary>
      public GetCompatibleConfigurationsResponse GetCompatibleConfigurations(GetCompatibleConfigurationsRequest request,
                                                                             System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GetCompatibleConfigurationsRequest, GetCompatibleConfigurationsResponse>
            ("http://www.onvif.org/ver20/ptz/wsdl/GetCompatibleConfigurations", request, cancellationToken);
      }
   }
}
