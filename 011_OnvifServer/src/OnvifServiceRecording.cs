/*
 * Serves the recording port by pairing every synchronous method here with an Async counterpart and
 * blocking on its task, so both call styles run the same body. Configuration lives in one field
 * that UpdateConfiguration replaces wholesale, without copying or validating it. Capabilities come
 * from a static factory, which the capabilities query wraps in its response. The recordings query
 * wraps an item array built by a private helper.
 */
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using OnvifServer.Recording;

namespace OnvifServer
{
    internal partial class OnvifServiceRecording : RecordingPort
    {
        /// <summary>
        /// Holds the latest configuration passed to UpdateConfiguration and stays null until that
        /// call; readers copy the reference into a local instead of locking.
        /// </summary>
        private Config _config;
        
        /// <summary>
        /// Swaps the whole reference in one assignment; a null argument is accepted and clears it,
        /// and later reads see whichever instance was assigned last.
        /// </summary>
        public void UpdateConfiguration(Config config)
        {
            this._config = config;
        }
        
        /// <summary>Returns the capabilities of the recording service. The result is returned in a typed answer.</summary>
        public static Recording.Capabilities GetCapabilities()
        {
            // A new instance is built on every call, so a caller that changes the returned object
            // does not affect later responses; all its members keep their default values.
            var result = new Recording.Capabilities()
            {
            };

            return result;
        }

        /// <summary>
        /// Each synchronous operation forwards to its Async counterpart and waits with
        /// GetAwaiter().GetResult(), which blocks the calling thread and rethrows the task's own
        /// exception rather than wrapping it in an AggregateException.
        /// </summary>
        public GetServiceCapabilitiesResponse GetServiceCapabilities(GetServiceCapabilitiesRequest request)
            => GetServiceCapabilitiesAsync(request)
                .GetAwaiter()
                .GetResult();

        /// <summary>
        /// Same blocking pattern; a fault raised by CreateRecordingAsync surfaces here with its
        /// original exception type.
        /// </summary>
        public CreateRecordingResponse CreateRecording(CreateRecordingRequest request)
            => CreateRecordingAsync(request)
                .GetAwaiter()
                .GetResult();
        
        public DeleteRecordingResponse DeleteRecording(DeleteRecordingRequest request)
            => DeleteRecordingAsync(request)
                .GetAwaiter()
                .GetResult();

        public GetRecordingsResponse GetRecordings(GetRecordingsRequest request)
            => GetRecordingsAsync(request)
                .GetAwaiter()
                .GetResult();

        public SetRecordingConfigurationResponse SetRecordingConfiguration(SetRecordingConfigurationRequest request)
            => SetRecordingConfigurationAsync(request)
                .GetAwaiter()
                .GetResult();

        public GetRecordingConfigurationResponse GetRecordingConfiguration(GetRecordingConfigurationRequest request)
            => GetRecordingConfigurationAsync(request)
                .GetAwaiter()
                .GetResult();

        public GetRecordingOptionsResponse GetRecordingOptions(GetRecordingOptionsRequest request)
            => GetRecordingOptionsAsync(request)
                .GetAwaiter()
                .GetResult();
        
        public CreateTrackResponse CreateTrack(CreateTrackRequest request)
            => CreateTrackAsync(request)
                .GetAwaiter()
                .GetResult();
        
        public DeleteTrackResponse DeleteTrack(DeleteTrackRequest request)
            => DeleteTrackAsync(request)
                .GetAwaiter()
                .GetResult();

        public GetTrackConfigurationResponse GetTrackConfiguration(GetTrackConfigurationRequest request)
            => GetTrackConfigurationAsync(request)
                .GetAwaiter()
                .GetResult();

        public SetTrackConfigurationResponse SetTrackConfiguration(SetTrackConfigurationRequest request)
            => SetTrackConfigurationAsync(request)
                .GetAwaiter()
                .GetResult();

        /// <summary>
        /// Recording-job operations forward the same way, so their results and exceptions are
        /// decided entirely by the Async methods.
        /// </summary>
        public CreateRecordingJobResponse CreateRecordingJob(CreateRecordingJobRequest request)
            => CreateRecordingJobAsync(request)
                .GetAwaiter()
                .GetResult();
        
        public DeleteRecordingJobResponse DeleteRecordingJob(DeleteRecordingJobRequest request)
            => DeleteRecordingJobAsync(request)
                .GetAwaiter()
                .GetResult();

        public GetRecordingJobsResponse GetRecordingJobs(GetRecordingJobsRequest request)
            => GetRecordingJobsAsync(request)
                .GetAwaiter()
                .GetResult();

        public SetRecordingJobConfigurationResponse SetRecordingJobConfiguration(SetRecordingJobConfigurationRequest request)
            => SetRecordingJobConfigurationAsync(request)
                .GetAwaiter()
                .GetResult();    

        public GetRecordingJobConfigurationResponse GetRecordingJobConfiguration(GetRecordingJobConfigurationRequest request)
            => GetRecordingJobConfigurationAsync(request)
                .GetAwaiter()
                .GetResult();

        public SetRecordingJobModeResponse SetRecordingJobMode(SetRecordingJobModeRequest request)
            => SetRecordingJobModeAsync(request)
                .GetAwaiter()
                .GetResult();

        public GetRecordingJobStateResponse GetRecordingJobState(GetRecordingJobStateRequest request)
            => GetRecordingJobStateAsync(request)
                .GetAwaiter()
                .GetResult();

        /// <summary>
        /// Export calls also block, so a slow async body holds the caller's thread for its whole
        /// run.
        /// </summary>
        public ExportRecordedDataResponse ExportRecordedData(ExportRecordedDataRequest request)
            => ExportRecordedDataAsync(request)
                .GetAwaiter()
                .GetResult();
        
        public StopExportRecordedDataResponse StopExportRecordedData(StopExportRecordedDataRequest request)
            => StopExportRecordedDataAsync(request)
                .GetAwaiter()
                .GetResult();

        public GetExportRecordedDataStateResponse GetExportRecordedDataState(GetExportRecordedDataStateRequest request)
            => GetExportRecordedDataStateAsync(request)
                .GetAwaiter()
                .GetResult();
        
        public Task<GetServiceCapabilitiesResponse> GetServiceCapabilitiesAsync(
            GetServiceCapabilitiesRequest request)
        {
            // Completes through Task.FromResult, so awaiting it never yields; the payload is a
            // fresh object from GetCapabilities.
            return Task.FromResult(new GetServiceCapabilitiesResponse
            {
                Capabilities = GetCapabilities()
            });
        }

        public Task<GetRecordingsResponse> GetRecordingsAsync(GetRecordingsRequest request)
        {
            // The items are built eagerly before the already-completed task is returned, so no
            // work is left for the caller's await.
            return Task.FromResult(new GetRecordingsResponse(GetRecordingsResponseItems()));
        }

        /// <summary>
        /// Gathers items in a list and converts them to the array that the GetRecordingsResponse
        /// constructor receives.
        /// </summary>
        private GetRecordingsResponseItem[] GetRecordingsResponseItems()
        {
            var result = new List<GetRecordingsResponseItem>();

            var config = this._config;
            
            return result.ToArray();
        }
    }
}
