/*
 * Implements the search port by translating protocol requests into requests for two managers, one
 * for recordings and one for events, and mapping their answers back. A find call starts a search
 * in a manager and returns its token. Result calls pass that token, a wait time and limits back to
 * the same manager. State and end calls ask the registry which kind a token is and route to the
 * matching manager. Recording results get channel names from the configuration, which
 * UpdateConfiguration must set before results are fetched. Synchronous methods block on their
 * Async counterparts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using OnvifServer.Search;
using FindEventResult = OnvifServer.Search.FindEventResult;
using FindEventResultList = OnvifServer.Search.FindEventResultList;

namespace OnvifServer
{
    internal partial class OnvifServiceSearch : SearchPort
    {
        /// <summary>
        /// Supplies channel names for recording results; null until UpdateConfiguration runs, and
        /// while null GetRecordingSearchResultsAsync throws.
        /// </summary>
        private Config _config;
        private readonly RecordingSearchManager _recordingSearchManager;
        private readonly EventSearchManager _eventSearchManager;
        /// <summary>
        /// Resolves a search token to a SearchTokenKind, which GetSearchState and EndSearch use to
        /// choose between the two managers.
        /// </summary>
        private readonly SearchSessionRegistry _registry;

        public OnvifServiceSearch(
            RecordingSearchManager recordingSearchManager,
            EventSearchManager eventSearchManager,
            SearchSessionRegistry searchSessionRegistry)
        {
            // All three collaborators are mandatory; a null one fails construction at once rather
            // than at the first request.
            _recordingSearchManager = recordingSearchManager ?? throw new ArgumentNullException(nameof(recordingSearchManager));
            _eventSearchManager = eventSearchManager ?? throw new ArgumentNullException(nameof(eventSearchManager));
            _registry = searchSessionRegistry ?? throw new ArgumentNullException(nameof(searchSessionRegistry));
        }

        public void UpdateConfiguration(Config config)
        {
            this._config = config;
        }

        /// <summary>Returns the capabilities of the search service. The result is returned in a typed answer.</summary>
        public static Search.Capabilities GetCapabilities()
        {
            var result = new Search.Capabilities()
            {
            };
            
            return result;
        }

        /// <summary>
        /// Synchronous entry points block on the Async versions with GetAwaiter().GetResult(),
        /// which rethrows the original exception rather than an AggregateException.
        /// </summary>
        public GetServiceCapabilitiesResponse GetServiceCapabilities(GetServiceCapabilitiesRequest request)
            => GetServiceCapabilitiesAsync(request)
                .GetAwaiter()
                .GetResult();
        
        public GetRecordingSummaryResponse GetRecordingSummary(GetRecordingSummaryRequest request)
            => GetRecordingSummaryAsync(request)
                .GetAwaiter()
                .GetResult();
        
        public GetRecordingInformationResponse GetRecordingInformation(GetRecordingInformationRequest request)
            => GetRecordingInformationAsync(request)
                .GetAwaiter()
                .GetResult();

        public GetMediaAttributesResponse GetMediaAttributes(GetMediaAttributesRequest request)
            => GetMediaAttributesAsync(request)
                .GetAwaiter()
                .GetResult();

        public FindRecordingsResponse FindRecordings(FindRecordingsRequest request)
            => FindRecordingsAsync(request)
                .GetAwaiter()
                .GetResult();

        public GetRecordingSearchResultsResponse GetRecordingSearchResults(GetRecordingSearchResultsRequest request)
            => GetRecordingSearchResultsAsync(request)
                .GetAwaiter()
                .GetResult();

        public FindEventsResponse FindEvents(FindEventsRequest request)
            => FindEventsAsync(request)
                .GetAwaiter()
                .GetResult();
        
        public GetEventSearchResultsResponse GetEventSearchResults(GetEventSearchResultsRequest request)
            => GetEventSearchResultsAsync(request)
                .GetAwaiter()
                .GetResult();
        
        public GetSearchStateResponse GetSearchState(GetSearchStateRequest request)
            => GetSearchStateAsync(request)
                .GetAwaiter()
                .GetResult();

        public EndSearchResponse EndSearch(EndSearchRequest request)
            => EndSearchAsync(request)
                .GetAwaiter()
                .GetResult();
        
        public FindPTZPositionResponse FindPTZPosition(FindPTZPositionRequest request)
            => FindPTZPositionAsync(request)
                .GetAwaiter()
                .GetResult();

        public GetPTZPositionSearchResultsResponse GetPTZPositionSearchResults(GetPTZPositionSearchResultsRequest request)
            => GetPTZPositionSearchResultsAsync(request)
                .GetAwaiter()
                .GetResult();

        public FindMetadataResponse FindMetadata(FindMetadataRequest request)
            => FindMetadataAsync(request)
                .GetAwaiter()
                .GetResult();

        public GetMetadataSearchResultsResponse GetMetadataSearchResults(GetMetadataSearchResultsRequest request)
            => GetMetadataSearchResultsAsync(request)
                .GetAwaiter()
                .GetResult();

        
        public Task<GetServiceCapabilitiesResponse> GetServiceCapabilitiesAsync(
            GetServiceCapabilitiesRequest request)
        {
            return Task.FromResult(new GetServiceCapabilitiesResponse(GetCapabilities()));
        }

        public Task<FindRecordingsResponse> FindRecordingsAsync(
            FindRecordingsRequest request)
        {
            if (request is null) throw new ArgumentNullException(nameof(request));

            // KeepAliveTime is converted with a fallback of 10 seconds, and MaxMatches is passed
            // on unchanged.
            var manager = this._recordingSearchManager;
            
            // Delegate validation to the manager and wrap domain -> response
            var domainReq = new RecordingSearchManager.FindRecordingsRequest
            {
                KeepAliveTime = request.KeepAliveTime.FromXmlDuration(TimeSpan.FromSeconds(10)),
                MaxMatches = request.MaxMatches
            };
            
            var domainResp = manager.FindRecordings(domainReq);

            // Only the token reaches the client; later result, state and end calls must present it
            // to find this search again.
            return Task.FromResult(new FindRecordingsResponse(domainResp.SearchToken));
        }

        public async Task<GetRecordingSearchResultsResponse> GetRecordingSearchResultsAsync(
            GetRecordingSearchResultsRequest request)
        {
            if (request is null) throw new ArgumentNullException(nameof(request));

            // Checked first, so a missing configuration fails before the manager is asked for
            // anything.
            if (this._config == null)
                throw new InvalidOperationException("Configuration has not been set. Call UpdateConfiguration() first.");

            var config = this._config;

            // WaitTime falls back to zero seconds; MinResults, MaxResults and the token are
            // forwarded unchanged for the manager to check.
            var manager = this._recordingSearchManager;
            
            // Delegate validation & state transitions to the manager
            var domainReq = new RecordingSearchManager.GetRecordingSearchResultsRequest
            {
                WaitTime = request.WaitTime.FromXmlDuration(TimeSpan.FromSeconds(0)),
                MaxResults = request.MaxResults,
                MinResults = request.MinResults,
                SearchToken = request.SearchToken
            };
            
            var domainResp = await manager.GetRecordingSearchResultsAsync(domainReq)
                .ConfigureAwait(false);

            var results = new List<RecordingInformation>();
            // ToDictionary throws ArgumentException if two configured channels share a ChannelId;
            // a recording whose channel is absent gets an empty name, giving labels such as "
            // Main" with a leading space.
            var channels = config.ServerConfiguration.Channels.ToDictionary(x => x.ChannelId);
            
            // OrderBy is stable, so recordings on the same channel keep the order the manager
            // returned them in.
            foreach (var recording in domainResp.Recordings.OrderBy(x => x.ChannelId))
            {
                channels.TryGetValue(recording.ChannelId, out var channel);
                
                var channelName = channel?.ChannelName ?? "";
                
                // For channel Lobby, stream type Main and Id rec1, Name, Description and Content
                // become "Lobby Main". A track of type Video gets token rec1_Video and description
                // "Lobby Main Video". Every track is reported with TrackType Video, whatever its
                // own Type. The earliest and latest times are marked present only when the raw
                // DateFrom or DateUntil number is above zero, so a zero leaves them flagged
                // absent.
                var resultItem = new RecordingInformation
                {
                    RecordingToken = recording.Id,
                    Source = new RecordingSourceInformation
                    {
                        SourceId = TokenGenerator.GenerateProfileToken(recording.ChannelId, recording.StreamType),
                        Location = "",
                        Description =$"{channelName} {recording.StreamType}",
                        Address = "",
                        Name = $"{channelName} {recording.StreamType}"
                    },
                    Track = recording.Tracks
                        .Select(t => new TrackInformation
                        {
                            TrackToken = $"{recording.Id}_{t.Type}",
                            Description = $"{channelName} {recording.StreamType} {t.Type}",
                            TrackType = OnvifServer.Search.TrackType.Video,
                            DataFrom = t.DateFrom.FromOaDateUtc(),
                            DataTo = t.DateUntil.FromOaDateUtc()
                        })
                        .ToArray(),
                    Content = $"{channelName} {recording.StreamType}",
                    RecordingStatus = recording.Status.ToRecordingStatus(),
                    EarliestRecording = recording.DateFrom.FromOaDateUtc(),
                    EarliestRecordingSpecified = recording.DateFrom > 0,
                    LatestRecording = recording.DateUntil.FromOaDateUtc(),
                    LatestRecordingSpecified = recording.DateUntil > 0,
                };
                    
                results.Add(resultItem);
            }
            
            // SearchState is passed through unchanged from the manager's answer, alongside the
            // mapped recordings.
            return new GetRecordingSearchResultsResponse
            {
                ResultList = new FindRecordingResultList
                {
                    SearchState = domainResp.SearchState,
                    RecordingInformation = results.ToArray(),
                }
            };
        }

        public Task<FindEventsResponse> FindEventsAsync(FindEventsRequest request)
        {
            if (request is null) throw new ArgumentNullException(nameof(request));

            // Besides keep-alive (10-second fallback) and MaxMatches, the start and end points are
            // converted to UTC before the manager sees them.
            var manager = this._eventSearchManager;
            
            // Delegate validation to the manager and wrap domain -> response
            var domainReq = new EventSearchManager.FindEventsRequest
            {
                KeepAliveTime = request.KeepAliveTime.FromXmlDuration(TimeSpan.FromSeconds(10)),
                MaxMatches = request.MaxMatches,
                StartPointUtc = request.StartPoint.ToUniversalTime(),
                EndPointUtc = request.EndPoint.ToUniversalTime()
            };

            var domainResp = manager.FindEvents(domainReq);

            // The response carries only the token from the manager's answer.
            return Task.FromResult(new FindEventsResponse(domainResp.SearchToken));
        }

        public async Task<GetEventSearchResultsResponse> GetEventSearchResultsAsync(GetEventSearchResultsRequest request)
        {
            if (request is null) throw new ArgumentNullException(nameof(request));
            
            var manager = this._eventSearchManager;

            // Delegate validation & state transitions to the manager
            var domainReq = new EventSearchManager.GetEventSearchResultsRequest
            {
                WaitTime = request.WaitTime.FromXmlDuration(TimeSpan.FromSeconds(0)),
                MaxResults = request.MaxResults,
                MinResults = request.MinResults,
                SearchToken = request.SearchToken
            };

            // WaitTime falls back to zero seconds as on the recording path, and
            // ConfigureAwait(false) lets the rest run without returning to the captured context.
            var domainResp = await manager.GetEventSearchResultsAsync(domainReq)
                .ConfigureAwait(false);

            // A null or empty event list becomes the shared empty array; otherwise each event is
            // mapped one to one in the manager's order.
            var results = domainResp.Events == null || domainResp.Events.Count == 0
                ? Array.Empty<FindEventResult>()
                : domainResp.Events.Select(e =>
                {
                    var eventTime = e.TimeUtc;
                    // An Unspecified timestamp is relabelled as UTC without shifting its value, so
                    // 12:00 stays 12:00; Local and Utc times are left as they are.
                    if (eventTime.Kind == DateTimeKind.Unspecified)
                    {
                        eventTime = DateTime.SpecifyKind(eventTime, DateTimeKind.Utc);
                    }

                    // Null recording and track tokens become empty strings, and the notification
                    // payload is built from the whole domain event.
                    return new FindEventResult
                    {
                        RecordingToken = e.RecordingToken ?? string.Empty,
                        TrackToken = e.TrackToken ?? string.Empty,
                        Time = eventTime,
                        StartStateEvent = e.StartStateEvent,
                        Event = OnvifNotificationFactory.CreateHolder(e)
                    };
                }).ToArray();
            
            return new GetEventSearchResultsResponse
            {
                ResultList = new FindEventResultList
                {
                    SearchState = domainResp.SearchState,
                    Result = results,
                }
            };
        }

        public Task<GetSearchStateResponse> GetSearchStateAsync(GetSearchStateRequest request)
        {
            if (request is null) throw new ArgumentNullException(nameof(request));

            var token = request.SearchToken;
            // Null, empty or whitespace-only tokens are rejected with an ArgumentException that
            // names searchToken.
            if (string.IsNullOrWhiteSpace(token))
                throw new ArgumentException("SearchToken is required.", "searchToken");

            // A token the registry cannot resolve reports state Unknown rather than an error,
            // unlike EndSearch, which throws in the same case.
            if (!this._registry.TryResolve(token, out var kind))
                return Task.FromResult(new GetSearchStateResponse { State = Search.SearchState.Unknown });

            Search.SearchState state;
            
            // The resolved kind picks which manager answers; any other kind also reports Unknown.
            switch (kind)
            {
                case SearchTokenKind.Recording:
                    state = this._recordingSearchManager.GetSearchState(token);
                    break;

                case SearchTokenKind.Event:
                    state = this._eventSearchManager.GetSearchState(token);
                    break;

                default:
                    state = Search.SearchState.Unknown;
                    break;
            }

            return Task.FromResult(new GetSearchStateResponse { State = state });
        }

        public Task<EndSearchResponse> EndSearchAsync(EndSearchRequest request)
        {
            if (request is null) throw new ArgumentNullException(nameof(request));

            var token = request.SearchToken;
            if (string.IsNullOrWhiteSpace(token))
                throw new ArgumentException("SearchToken is required.", "searchToken");

            // Validation matches GetSearchState, but an unresolved token throws
            // InvalidOperationException here.
            if (!this._registry.TryResolve(token, out var kind))
                throw new InvalidOperationException("Unknown SearchToken.");

            DateTime endpoint;

            // Each manager ends its own search and reports an end point, which becomes the
            // response's Endpoint; an unexpected kind throws instead of returning a default time.
            switch (kind)
            {
                case SearchTokenKind.Recording:
                    var recordingResp = this._recordingSearchManager.EndSearch(new ()
                    {
                        SearchToken = token
                    }) ;
                    
                    endpoint = recordingResp.EndPoint;
                    break;

                case SearchTokenKind.Event:
                    var eventsResp = this._eventSearchManager.EndSearch(new ()
                    {
                        SearchToken = token
                    });
                    
                    endpoint = eventsResp.EndPoint;
                    
                    break;

                default:
                    throw new InvalidOperationException("Unknown SearchTokenKind.");
            }

            return Task.FromResult(new EndSearchResponse()
            {
                Endpoint = endpoint
            });
        }
    }
}
