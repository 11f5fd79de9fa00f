/*
 * Supplies 19 recording operations of OnvifServiceRecording, each built on request and response
 * types from OnvifServer.Recording, whose bodies all throw NotImplementedException.
 */
using System;
using System.Threading.Tasks;
using OnvifServer.Recording;

namespace OnvifServer
{
    /// <summary>The recording operations this server does not offer; the request handler answers them with ActionNotSupported.</summary>
    internal partial class OnvifServiceRecording
    {
        /// <summary>
        /// None of these methods is async, so the exception is thrown at the moment of the call,
        /// before any Task exists: a caller sees it from the call itself, not from awaiting the
        /// result. To offer an operation, replace its body here with one that returns the matching
        /// response.
        /// </summary>
        public Task<CreateRecordingResponse> CreateRecordingAsync(CreateRecordingRequest request) => throw new NotImplementedException();
        public Task<CreateRecordingJobResponse> CreateRecordingJobAsync(CreateRecordingJobRequest request) => throw new NotImplementedException();
        public Task<CreateTrackResponse> CreateTrackAsync(CreateTrackRequest request) => throw new NotImplementedException();
        public Task<DeleteRecordingResponse> DeleteRecordingAsync(DeleteRecordingRequest request) => throw new NotImplementedException();
        public Task<DeleteRecordingJobResponse> DeleteRecordingJobAsync(DeleteRecordingJobRequest request) => throw new NotImplementedException();
        public Task<DeleteTrackResponse> DeleteTrackAsync(DeleteTrackRequest request) => throw new NotImplementedException();
        public Task<ExportRecordedDataResponse> ExportRecordedDataAsync(ExportRecordedDataRequest request) => throw new NotImplementedException();
        public Task<GetExportRecordedDataStateResponse> GetExportRecordedDataStateAsync(GetExportRecordedDataStateRequest request) => throw new NotImplementedException();
        /// <summary>
        /// The configuration getters are stubbed like the rest, so asking for the configuration of
        /// any recording, job or track ends in the same exception.
        /// </summary>
        public Task<GetRecordingConfigurationResponse> GetRecordingConfigurationAsync(GetRecordingConfigurationRequest request) => throw new NotImplementedException();
        public Task<GetRecordingJobConfigurationResponse> GetRecordingJobConfigurationAsync(GetRecordingJobConfigurationRequest request) => throw new NotImplementedException();
        public Task<GetRecordingJobStateResponse> GetRecordingJobStateAsync(GetRecordingJobStateRequest request) => throw new NotImplementedException();
        public Task<GetRecordingJobsResponse> GetRecordingJobsAsync(GetRecordingJobsRequest request) => throw new NotImplementedException();
        public Task<GetRecordingOptionsResponse> GetRecordingOptionsAsync(GetRecordingOptionsRequest request) => throw new NotImplementedException();
        public Task<GetTrackConfigurationResponse> GetTrackConfigurationAsync(GetTrackConfigurationRequest request) => throw new NotImplementedException();
        public Task<SetRecordingConfigurationResponse> SetRecordingConfigurationAsync(SetRecordingConfigurationRequest request) => throw new NotImplementedException();
        public Task<SetRecordingJobConfigurationResponse> SetRecordingJobConfigurationAsync(SetRecordingJobConfigurationRequest request) => throw new NotImplementedException();
        public Task<SetRecordingJobModeResponse> SetRecordingJobModeAsync(SetRecordingJobModeRequest request) => throw new NotImplementedException();
        public Task<SetTrackConfigurationResponse> SetTrackConfigurationAsync(SetTrackConfigurationRequest request) => throw new NotImplementedException();
        /// <summary>
        /// No stub reads its request argument, so a null request produces the same exception as a
        /// filled one.
        /// </summary>
        public Task<StopExportRecordedDataResponse> StopExportRecordedDataAsync(StopExportRecordedDataRequest request) => throw new NotImplementedException();
    }
}
