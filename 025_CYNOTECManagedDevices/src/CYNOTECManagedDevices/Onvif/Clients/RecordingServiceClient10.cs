/*
 * Exposes the ONVIF recording service as typed synchronous methods, each handing a fixed SOAP
 * action string, its request and the caller's cancellation token to the inherited Execute and
 * returning whatever Execute returns. The class holds no state, and its only setup is the SOAP 1.2
 * message version it gives the base constructor. Every action string is the recording WSDL
 * namespace followed by the operation name. The operations fall into groups that share tokens in
 * ONVIF: recordings and their tracks, recording jobs that write into recordings, and exports of
 * recorded data. Callers carry those tokens from one method's response into the next request.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using Wcf.MessageContracts.Onvif.Ver10.Recording;
using System.Threading;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    /// <summary>
    /// Adds no validation, retries or error handling: a null request or a cancelled token goes
    /// straight to Execute, and whatever Execute throws reaches the caller unchanged.
    /// </summary>
    class RecordingServiceClient10 : ServiceClient
    {

        /// <summary>
        /// In WCF, MessageVersion.Soap12 means SOAP 1.2 without WS-Addressing headers, so changing
        /// it here changes the envelope for every operation below.
        /// </summary>
        public RecordingServiceClient10() : base(MessageVersion.Soap12) { }

        /// <summary>
        /// The request and response types come from the recording namespace imported above, not the
        /// same-named types that the search and replay contracts declare.
        /// </summary>
        public GetServiceCapabilitiesResponse GetServiceCapabilities(GetServiceCapabilitiesRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetServiceCapabilitiesRequest, GetServiceCapabilitiesResponse>("http://www.onvif.org/ver10/recording/wsdl/GetServiceCapabilities", request, cancellationToken);
        }

        /// <summary>
        /// In ONVIF, CreateRecording returns a recording token, which DeleteRecording, the
        /// configuration calls, CreateTrack and CreateRecordingJob then take.
        /// </summary>
        public CreateRecordingResponse CreateRecording(CreateRecordingRequest request, CancellationToken cancellationToken)
        {
            return Execute<CreateRecordingRequest, CreateRecordingResponse>("http://www.onvif.org/ver10/recording/wsdl/CreateRecording", request, cancellationToken);
        }

        public DeleteRecordingResponse DeleteRecording(DeleteRecordingRequest request, CancellationToken cancellationToken)
        {
            return Execute<DeleteRecordingRequest, DeleteRecordingResponse>("http://www.onvif.org/ver10/recording/wsdl/DeleteRecording", request, cancellationToken);
        }

        /// <summary>
        /// GetRecordings lists existing recordings with their tokens, which is the other way to get
        /// a recording token besides creating a recording.
        /// </summary>
        public GetRecordingsResponse GetRecordings(GetRecordingsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetRecordingsRequest, GetRecordingsResponse>("http://www.onvif.org/ver10/recording/wsdl/GetRecordings", request, cancellationToken);
        }

        public SetRecordingConfigurationResponse SetRecordingConfiguration(SetRecordingConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetRecordingConfigurationRequest, SetRecordingConfigurationResponse>("http://www.onvif.org/ver10/recording/wsdl/SetRecordingConfiguration", request, cancellationToken);
        }

        public GetRecordingConfigurationResponse GetRecordingConfiguration(GetRecordingConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetRecordingConfigurationRequest, GetRecordingConfigurationResponse>("http://www.onvif.org/ver10/recording/wsdl/GetRecordingConfiguration", request, cancellationToken);
        }

        public GetRecordingOptionsResponse GetRecordingOptions(GetRecordingOptionsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetRecordingOptionsRequest, GetRecordingOptionsResponse>("http://www.onvif.org/ver10/recording/wsdl/GetRecordingOptions", request, cancellationToken);
        }

        /// <summary>
        /// Track operations address a track inside a recording, so their requests carry both a
        /// recording token and a track token.
        /// </summary>
        public CreateTrackResponse CreateTrack(CreateTrackRequest request, CancellationToken cancellationToken)
        {
            return Execute<CreateTrackRequest, CreateTrackResponse>("http://www.onvif.org/ver10/recording/wsdl/CreateTrack", request, cancellationToken);
        }

        public DeleteTrackResponse DeleteTrack(DeleteTrackRequest request, CancellationToken cancellationToken)
        {
            return Execute<DeleteTrackRequest, DeleteTrackResponse>("http://www.onvif.org/ver10/recording/wsdl/DeleteTrack", request, cancellationToken);
        }

        public GetTrackConfigurationResponse GetTrackConfiguration(GetTrackConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetTrackConfigurationRequest, GetTrackConfigurationResponse>("http://www.onvif.org/ver10/recording/wsdl/GetTrackConfiguration", request, cancellationToken);
        }

        public SetTrackConfigurationResponse SetTrackConfiguration(SetTrackConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetTrackConfigurationRequest, SetTrackConfigurationResponse>("http://www.onvif.org/ver10/recording/wsdl/SetTrackConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// A recording job ties sources to a recording, and in ONVIF CreateRecordingJob returns a
        /// job token that the delete, configuration, mode and state calls below take.
        /// </summary>
        public CreateRecordingJobResponse CreateRecordingJob(CreateRecordingJobRequest request, CancellationToken cancellationToken)
        {
            return Execute<CreateRecordingJobRequest, CreateRecordingJobResponse>("http://www.onvif.org/ver10/recording/wsdl/CreateRecordingJob", request, cancellationToken);
        }

        public DeleteRecordingJobResponse DeleteRecordingJob(DeleteRecordingJobRequest request, CancellationToken cancellationToken)
        {
            return Execute<DeleteRecordingJobRequest, DeleteRecordingJobResponse>("http://www.onvif.org/ver10/recording/wsdl/DeleteRecordingJob", request, cancellationToken);
        }

        public GetRecordingJobsResponse GetRecordingJobs(GetRecordingJobsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetRecordingJobsRequest, GetRecordingJobsResponse>("http://www.onvif.org/ver10/recording/wsdl/GetRecordingJobs", request, cancellationToken);
        }

        public SetRecordingJobConfigurationResponse SetRecordingJobConfiguration(SetRecordingJobConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetRecordingJobConfigurationRequest, SetRecordingJobConfigurationResponse>("http://www.onvif.org/ver10/recording/wsdl/SetRecordingJobConfiguration", request, cancellationToken);
        }

        public GetRecordingJobConfigurationResponse GetRecordingJobConfiguration(GetRecordingJobConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetRecordingJobConfigurationRequest, GetRecordingJobConfigurationResponse>("http://www.onvif.org/ver10/recording/wsdl/GetRecordingJobConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// In ONVIF the mode is a string such as Active or Idle, and GetRecordingJobState reports
        /// how the job is running after such a change.
        /// </summary>
        public SetRecordingJobModeResponse SetRecordingJobMode(SetRecordingJobModeRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetRecordingJobModeRequest, SetRecordingJobModeResponse>("http://www.onvif.org/ver10/recording/wsdl/SetRecordingJobMode", request ,cancellationToken);
        }

        public GetRecordingJobStateResponse GetRecordingJobState(GetRecordingJobStateRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetRecordingJobStateRequest, GetRecordingJobStateResponse>("http://www.onvif.org/ver10/recording/wsdl/GetRecordingJobState", request, cancellationToken);
        }


        /// <summary>
        /// In ONVIF, ExportRecordedData starts an export and returns an operation token, which
        /// StopExportRecordedData and GetExportRecordedDataState take.
        /// </summary>
        public ExportRecordedDataResponse ExportRecordedData(ExportRecordedDataRequest request, CancellationToken cancellationToken)
        {
            return Execute<ExportRecordedDataRequest, ExportRecordedDataResponse>("http://www.onvif.org/ver10/recording/wsdl/ExportRecordedData", request, cancellationToken);
        }

        public StopExportRecordedDataResponse StopExportRecordedData(StopExportRecordedDataRequest request, CancellationToken cancellationToken)
        {
            return Execute<StopExportRecordedDataRequest, StopExportRecordedDataResponse>("http://www.onvif.org/ver10/recording/wsdl/StopExportRecordedData", request, cancellationToken);
        }


        /// <summary>
        /// Polling export progress means calling this repeatedly, and each call is a separate
        /// Execute with the token passed in, so each poll can carry its own cancellation token.
        /// </summary>
        public GetExportRecordedDataStateResponse GetExportRecordedDataState(GetExportRecordedDataStateRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetExportRecordedDataStateRequest, GetExportRecordedDataStateResponse>("http://www.onvif.org/ver10/recording/wsdl/GetExportRecordedDataState", request, cancellationToken);
        }
    }
}
