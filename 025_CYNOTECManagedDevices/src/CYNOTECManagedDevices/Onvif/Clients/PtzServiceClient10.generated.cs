/*
 * Exposes the version 1.0 ONVIF PTZ operations as typed, synchronous methods built on
 * ServiceClient. The constructor fixes the message version at SOAP 1.2. Every operation method
 * passes a literal action URI, its request and its cancellation token to the inherited Execute,
 * and returns the result as the matching response type. The class declares no fields of its own,
 * so its methods need no particular call order among themselves.
 */
#region Namespaces
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Wcf.MessageContracts.Onvif.Ver10.Ptz;
#endregion
namespace CYNOTECManagedDevices.Onvif.Clients
{
   /// <summary>
   /// Being internal, it can only be created from within this assembly. Its operations cover nodes,
   /// configurations, presets, the home position, the three move kinds, status and stop, but not
   /// preset tours or service capabilities, which only the version 2.0 client offers.
   /// </summary>
   internal class PtzServiceClient10 : ServiceClient
   {
      /// <summary>
      /// The constructor takes no endpoint or binding arguments; the only setting chosen here is
      /// the SOAP 1.2 envelope. In WCF, MessageVersion.Soap12 uses no WS-Addressing headers.
      /// </summary>
      public PtzServiceClient10()
         : base(MessageVersion.Soap12)
      {
      }
      /// <summary>
      /// At the call into Execute, the action URI is the only thing that tells one operation from
      /// another. The two generic arguments fix the request type passed in and the type the result
      /// comes back as.
      /// </summary>
      public GetNodesResponse GetNodes(GetNodesRequest request,
                                       System.Threading.CancellationToken cancellationToken)
      {
         // The token is forwarded untouched, so cancellation works however Execute handles it;
         // nothing here checks the token first.
         return Execute<GetNodesRequest, GetNodesResponse>
            ("http://www.onvif.org/ver10/ptz/wsdl/GetNodes", request, cancellationToken);
      }
      public GetNodeResponse GetNode(GetNodeRequest request,
                                     System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GetNodeRequest, GetNodeResponse>
            ("http://www.onvif.org/ver10/ptz/wsdl/GetNode", request, cancellationToken);
      }
      public GetConfigurationResponse GetConfiguration(GetConfigurationRequest request,
                                                       System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GetConfigurationRequest, GetConfigurationResponse>
            ("http://www.onvif.org/ver10/ptz/wsdl/GetConfiguration", request, cancellationToken);
      }
      public GetConfigurationsResponse GetConfigurations(GetConfigurationsRequest request,
                                                         System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GetConfigurationsRequest, GetConfigurationsResponse>
            ("http://www.onvif.org/ver10/ptz/wsdl/GetConfigurations", request, cancellationToken);
      }
      /// <summary>
      /// SetConfiguration and the other setters return a response object just as the getters do, so
      /// every operation gives the caller a typed result rather than void.
      /// </summary>
      public SetConfigurationResponse SetConfiguration(SetConfigurationRequest request,
                                                       System.Threading.CancellationToken cancellationToken)
      {
         return Execute<SetConfigurationRequest, SetConfigurationResponse>
            ("http://www.onvif.org/ver10/ptz/wsdl/SetConfiguration", request, cancellationToken);
      }
      public GetConfigurationOptionsResponse GetConfigurationOptions(GetConfigurationOptionsRequest request,
                                                                     System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GetConfigurationOptionsRequest, GetConfigurationOptionsResponse>
            ("http://www.onvif.org/ver10/ptz/wsdl/GetConfigurationOptions", request, cancellationToken);
      }
      public SendAuxiliaryCommandResponse SendAuxiliaryCommand(SendAuxiliaryCommandRequest request,
                                                               System.Threading.CancellationToken cancellationToken)
      {
         return Execute<SendAuxiliaryCommandRequest, SendAuxiliaryCommandResponse>
            ("http://www.onvif.org/ver10/ptz/wsdl/SendAuxiliaryCommand", request, cancellationToken);
      }
      public GetPresetsResponse GetPresets(GetPresetsRequest request,
                                           System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GetPresetsRequest, GetPresetsResponse>
            ("http://www.onvif.org/ver10/ptz/wsdl/GetPresets", request, cancellationToken);
      }
      public SetPresetResponse SetPreset(SetPresetRequest request,
                                         System.Threading.CancellationToken cancellationToken)
      {
         return Execute<SetPresetRequest, SetPresetResponse>
            ("http://www.onvif.org/ver10/ptz/wsdl/SetPreset", request, cancellationToken);
      }
      public RemovePresetResponse RemovePreset(RemovePresetRequest request,
                                               System.Threading.CancellationToken cancellationToken)
      {
         return Execute<RemovePresetRequest, RemovePresetResponse>
            ("http://www.onvif.org/ver10/ptz/wsdl/RemovePreset", request, cancellationToken);
      }
      /// <summary>
      /// The method is synchronous: it returns the GotoPresetResponse directly rather than as a
      /// task, so the calling thread is held until Execute returns.
      /// </summary>
      public GotoPresetResponse GotoPreset(GotoPresetRequest request,
                                           System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GotoPresetRequest, GotoPresetResponse>
            ("http://www.onvif.org/ver10/ptz/wsdl/GotoPreset", request, cancellationToken);
      }
      public GotoHomePositionResponse GotoHomePosition(GotoHomePositionRequest request,
                                                       System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GotoHomePositionRequest, GotoHomePositionResponse>
            ("http://www.onvif.org/ver10/ptz/wsdl/GotoHomePosition", request, cancellationToken);
      }
      public SetHomePositionResponse SetHomePosition(SetHomePositionRequest request,
                                                     System.Threading.CancellationToken cancellationToken)
      {
         return Execute<SetHomePositionRequest, SetHomePositionResponse>
            ("http://www.onvif.org/ver10/ptz/wsdl/SetHomePosition", request, cancellationToken);
      }
      /// <summary>
      /// ContinuousMove, RelativeMove, AbsoluteMove and Stop go through the same path as the
      /// queries. This class keeps no motion state, so any ordering between a move and a later Stop
      /// is left to the caller.
      /// </summary>
      public ContinuousMoveResponse ContinuousMove(ContinuousMoveRequest request,
                                                   System.Threading.CancellationToken cancellationToken)
      {
         return Execute<ContinuousMoveRequest, ContinuousMoveResponse>
            ("http://www.onvif.org/ver10/ptz/wsdl/ContinuousMove", request, cancellationToken);
      }
      public RelativeMoveResponse RelativeMove(RelativeMoveRequest request,
                                               System.Threading.CancellationToken cancellationToken)
      {
         return Execute<RelativeMoveRequest, RelativeMoveResponse>
            ("http://www.onvif.org/ver10/ptz/wsdl/RelativeMove", request, cancellationToken);
      }
      public GetStatusResponse GetStatus(GetStatusRequest request,
                                         System.Threading.CancellationToken cancellationToken)
      {
         return Execute<GetStatusRequest, GetStatusResponse>
            ("http://www.onvif.org/ver10/ptz/wsdl/GetStatus", request, cancellationToken);
      }
      public AbsoluteMoveResponse AbsoluteMove(AbsoluteMoveRequest request,
                                               System.Threading.CancellationToken cancellationToken)
      {
         return Execute<AbsoluteMoveRequest, AbsoluteMoveResponse>
            ("http://www.onvif.org/ver10/ptz/wsdl/AbsoluteMove", request, cancellationToken);
      }
      /// <summary>
      /// Stop is the last operation in this client. There is no GeoMove here; that exists only in
      /// the version 2.0 client.
      /// </summary>
      public StopResponse Stop(StopRequest request,
                               System.Threading.CancellationToken cancellationToken)
      {
         return Execute<StopRequest, StopResponse>
            ("http://www.onvif.org/ver10/ptz/wsdl/Stop", request, cancellationToken);
      }
   }
}
