/*
 * Exposes the ONVIF search service as typed methods that each give the inherited Execute a
 * search-namespace action string, the request and the cancellation token. The find methods pair
 * with result methods: in ONVIF each Find call starts a search on the device and returns a search
 * token, and the matching Get...SearchResults call fetches results for that token. GetSearchState
 * reports the search's progress and EndSearch closes it. The class stores no token, so the caller
 * carries it from one call to the next.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using Wcf.MessageContracts.Onvif.Ver10.Search;
using System.Threading;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    class SearchServiceClient10 : ServiceClient
    {
        /// <summary>
        /// Uses SOAP 1.2 without WS-Addressing, as the other service clients do.
        /// </summary>
        public SearchServiceClient10() : base(MessageVersion.Soap12) { }

        public GetServiceCapabilitiesResponse GetServiceCapabilities(GetServiceCapabilitiesRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetServiceCapabilitiesRequest, GetServiceCapabilitiesResponse>("http://www.onvif.org/ver10/search/wsdl/GetServiceCapabilities", request, cancellationToken);
        }

        /// <summary>
        /// GetRecordingSummary, GetRecordingInformation and GetMediaAttributes answer directly and
        /// take no search token.
        /// </summary>
        public GetRecordingSummaryResponse GetRecordingSummary(GetRecordingSummaryRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetRecordingSummaryRequest, GetRecordingSummaryResponse>("http://www.onvif.org/ver10/search/wsdl/GetRecordingSummary", request, cancellationToken);
        }

        public GetRecordingInformationResponse GetRecordingInformation(GetRecordingInformationRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetRecordingInformationRequest, GetRecordingInformationResponse>("http://www.onvif.org/ver10/search/wsdl/GetRecordingInformation", request, cancellationToken);
        }

        public GetMediaAttributesResponse GetMediaAttributes(GetMediaAttributesRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetMediaAttributesRequest, GetMediaAttributesResponse>("http://www.onvif.org/ver10/search/wsdl/GetMediaAttributes", request, cancellationToken);
        }

        /// <summary>
        /// Starts a recording search; the token in the response is the one that
        /// GetRecordingSearchResults, GetSearchState and EndSearch expect.
        /// </summary>
        public FindRecordingsResponse FindRecordings(FindRecordingsRequest request, CancellationToken cancellationToken)
        {
            return Execute<FindRecordingsRequest, FindRecordingsResponse>("http://www.onvif.org/ver10/search/wsdl/FindRecordings", request, cancellationToken);
        }

        /// <summary>
        /// A caller may call this repeatedly with the same token while results keep arriving, and
        /// each call is a separate Execute with its own cancellation token.
        /// </summary>
        public GetRecordingSearchResultsResponse GetRecordingSearchResults(GetRecordingSearchResultsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetRecordingSearchResultsRequest, GetRecordingSearchResultsResponse>("http://www.onvif.org/ver10/search/wsdl/GetRecordingSearchResults", request, cancellationToken);
        }

        /// <summary>
        /// Event, PTZ position and metadata searches follow the same find-then-fetch pattern, each
        /// with its own results method.
        /// </summary>
        public FindEventsResponse FindEvents(FindEventsRequest request, CancellationToken cancellationToken)
        {
            return Execute<FindEventsRequest, FindEventsResponse>("http://www.onvif.org/ver10/search/wsdl/FindEvents", request, cancellationToken);
        }

        public GetEventSearchResultsResponse GetEventSearchResults(GetEventSearchResultsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetEventSearchResultsRequest, GetEventSearchResultsResponse>("http://www.onvif.org/ver10/search/wsdl/GetEventSearchResults", request, cancellationToken);
        }

        public FindPTZPositionResponse FindPTZPosition(FindPTZPositionRequest request, CancellationToken cancellationToken)
        {
            return Execute<FindPTZPositionRequest, FindPTZPositionResponse>("http://www.onvif.org/ver10/search/wsdl/FindPTZPosition", request, cancellationToken);
        }

        public GetPTZPositionSearchResultsResponse GetPTZPositionSearchResults(GetPTZPositionSearchResultsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetPTZPositionSearchResultsRequest, GetPTZPositionSearchResultsResponse>("http://www.onvif.org/ver10/search/wsdl/GetPTZPositionSearchResults", request, cancellationToken);
        }

        public GetSearchStateResponse GetSearchState(GetSearchStateRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetSearchStateRequest, GetSearchStateResponse>("http://www.onvif.org/ver10/search/wsdl/GetSearchState", request, cancellationToken);
        }

        /// <summary>
        /// This class never calls EndSearch on its own, so closing a search on the device once its
        /// results are fetched is up to the caller.
        /// </summary>
        public EndSearchResponse EndSearch(EndSearchRequest request, CancellationToken cancellationToken)
        {
            return Execute<EndSearchRequest, EndSearchResponse>("http://www.onvif.org/ver10/search/wsdl/EndSearch", request, cancellationToken);
        }

        public FindMetadataResponse FindMetadata(FindMetadataRequest request, CancellationToken cancellationToken)
        {
            return Execute<FindMetadataRequest, FindMetadataResponse>("http://www.onvif.org/ver10/search/wsdl/FindMetadata", request, cancellationToken);
        }

        /// <summary>
        /// Metadata results are fetched with the token from FindMetadata, like the other result
        /// methods.
        /// </summary>
        public GetMetadataSearchResultsResponse GetMetadataSearchResults(GetMetadataSearchResultsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetMetadataSearchResultsRequest, GetMetadataSearchResultsResponse>("http://www.onvif.org/ver10/search/wsdl/GetMetadataSearchResults", request, cancellationToken);
        }
    }
}
