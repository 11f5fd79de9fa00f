/*
 * Fills in the search service class with seven operations, each taking and returning one of the
 * empty message contracts of the search namespace.
 */
using System;
using System.Threading.Tasks;
using OnvifServer.Search;

namespace OnvifServer
{
    /// <summary>The search operations this server does not offer; the request handler answers them with ActionNotSupported.</summary>
    internal partial class OnvifServiceSearch
    {
        /// <summary>
        /// Each of these bodies throws as soon as it is called instead of returning a faulted Task,
        /// because a non-async expression body runs the throw before any Task exists, so callers
        /// see NotImplementedException at the call itself.
        /// </summary>
        public Task<FindMetadataResponse> FindMetadataAsync(FindMetadataRequest request) => throw new NotImplementedException();
        public Task<FindPTZPositionResponse> FindPTZPositionAsync(FindPTZPositionRequest request) => throw new NotImplementedException();
        public Task<GetMediaAttributesResponse> GetMediaAttributesAsync(GetMediaAttributesRequest request) => throw new NotImplementedException();
        public Task<GetMetadataSearchResultsResponse> GetMetadataSearchResultsAsync(GetMetadataSearchResultsRequest request) => throw new NotImplementedException();
        public Task<GetPTZPositionSearchResultsResponse> GetPTZPositionSearchResultsAsync(GetPTZPositionSearchResultsRequest request) => throw new NotImplementedException();
        public Task<GetRecordingInformationResponse> GetRecordingInformationAsync(GetRecordingInformationRequest request) => throw new NotImplementedException();
        public Task<GetRecordingSummaryResponse> GetRecordingSummaryAsync(GetRecordingSummaryRequest request) => throw new NotImplementedException();
    }
}
