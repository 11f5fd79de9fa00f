/*
 * Runs recording and event searches against a device's search service in two stages. FindEvents or
 * FindRecordings opens a search and returns a token. The two result methods call them first, then
 * fetch result pages with that token until the search state or a missing reply stops the loop, and
 * may finish with EndSearch. A null token from the opening call makes the result method return
 * null instead of a list. Recording summary and service capabilities are single uncached calls.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Drarono.CacheManager;
using CYNOTECManagedDevices.Infrastructure;
using Wcf.MessageContracts.Onvif;
using Wcf.MessageContracts.Onvif.Ver10.Search;


namespace CYNOTECManagedDevices.Onvif.Clients {

    internal class SearchClient10 : Client<SearchServiceClient10> {

        /// <summary>
        /// Opens an event search over the given recordings and time span with a 10 second
        /// keep-alive, an empty event filter and the start state included, and returns the search
        /// token.
        /// </summary>
        public string FindEvents(string[] recordingTokens, DateTime startPoint, DateTime endPoint, int maxMatches, Context context) {

            var findRecordingsRequest = new FindEventsRequest {
                StartPoint = startPoint,
                EndPoint = endPoint,
                Scope = new SearchScope {
                    IncludedRecordings = recordingTokens
                },
                KeepAliveTime = XmlUtils.GetXmlDuration(TimeSpan.FromSeconds(10)),
                IncludeStartState = true,
                MaxMatches = maxMatches,
                SearchFilter = new EventFilter()
            };

            return Execute(
                c => c.FindEvents(findRecordingsRequest, context.CancellationToken).SearchToken,
                required: false
            );
        }


        public string FindRecordings(string profileToken, int maxResults, Context context) {

            // Asks for one more match than maxResults, so 10 gives MaxMatches 11. A null
            // profileToken leaves IncludedSources null so no source restriction is sent; otherwise
            // the scope names that one profile.
            var findRecordingsRequest = new FindRecordingsRequest {
                MaxMatches = maxResults + 1,
                Scope = new SearchScope {
                    IncludedSources = profileToken == null ? null : new[] {
                        new SourceReference {
                            Token = profileToken,
                            Type = "http://www.onvif.org/ver10/schema/Profile"
                        }
                    }
                },
                KeepAliveTime = XmlUtils.GetXmlDuration(TimeSpan.FromSeconds(10))
            };

            return Execute(
                c => c.FindRecordings(findRecordingsRequest, context.CancellationToken).SearchToken,
                required: false
            );
        }

        public List<FindEventResult> GetEventSearchResults(string[] recordingTokens, DateTime from, DateTime till, int maxResults, Context context) {

            List<FindEventResult> results = new List<FindEventResult>();

            var searchToken = FindEvents(recordingTokens, from, till, maxResults, context);
            if (searchToken == null) return null;

            // Stays true unless the device reports Completed or a page fetch yields no list; only
            // in those two cases is EndSearch skipped.
            var searchCompleted = true;
            while (true) {
                // A limit applies only when maxResults is positive. It is checked before each
                // fetch, so the list can exceed the limit by part of the last page added.
                if (maxResults > 0)
                    if (results.Count >= maxResults) break;

                var resultList = Execute(
                    c => c.GetEventSearchResults(
                        new GetEventSearchResultsRequest(searchToken, 0, 20, XmlUtils.GetXmlDuration(TimeSpan.FromSeconds(10))),
                        context.CancellationToken
                    ).ResultList,
                    required: false
                ).Value;

                if (resultList is null) {
                    searchCompleted = false;
                    break;
                }

                if (resultList.Result != null) results.AddRange(resultList.Result);

                // Queued waits 250 ms and polls again. Completed stops without EndSearch, and
                // Unknown or a page without results stops with it. Any other state polls again at
                // once.
                if (resultList.SearchState == Wcf.MessageContracts.Onvif.SearchState.Queued) {
                    Thread.Sleep(250);
                    continue;
                }
                else if (resultList.SearchState == Wcf.MessageContracts.Onvif.SearchState.Completed) {
                    searchCompleted = false;
                    break;
                }
                else if (resultList.SearchState == Wcf.MessageContracts.Onvif.SearchState.Unknown || resultList.Result == null) break;
                 
            }

            // EndSearch gets CancellationToken.None, so closing the search does not depend on the
            // caller's cancellation token.
            if (searchCompleted)
                Execute(c => c.EndSearch(new EndSearchRequest(searchToken), CancellationToken.None), required: false);

            return results;
        }

        public IList<RecordingInformation> GetRecordingSearchResults(string profileToken, int maxResults, Context context) {

            var searchToken = FindRecordings(profileToken, maxResults, context);
            if (searchToken == null) return null;

            List<RecordingInformation> recordings = new();

            var searchCompleted = true;
            FindRecordingResultList resultList;

            // Polls without delay until the state is Completed or Unknown, or a fetch yields no
            // list. Here maxResults only shapes the MaxMatches sent by FindRecordings.
            do {
                resultList = Execute(
                    c => c.GetRecordingSearchResults(
                        new GetRecordingSearchResultsRequest(searchToken, 0, 20, XmlUtils.GetXmlDuration(TimeSpan.FromSeconds(10))),
                        context.CancellationToken
                    ).ResultList,
                    required: false
                ).Value;
                if (resultList is null) break;

                
                if (resultList.RecordingInformation is not null) {
                    foreach (var recording in resultList.RecordingInformation) {
                        // Keeps only recordings that have an earliest or latest time and a status
                        // of Initiated, Recording or Stopped; all others are dropped.
                        if (recording.EarliestRecordingSpecified || recording.LatestRecordingSpecified) {
                            switch (recording.RecordingStatus) {
                                case RecordingStatus.Initiated:
                                case RecordingStatus.Recording:
                                case RecordingStatus.Stopped:
                                    recordings.Add(recording);
                                    break;
                            }
                        }
                    }
                }

            } while (resultList.SearchState != Wcf.MessageContracts.Onvif.SearchState.Completed && resultList.SearchState != Wcf.MessageContracts.Onvif.SearchState.Unknown);


            // After a normal exit the state is Completed or Unknown, so EndSearch is sent only for
            // Unknown. If a fetch returned no list the flag stays true and EndSearch is still
            // sent, unlike in the event search.
            if (resultList is not null)
                searchCompleted = resultList.SearchState != Wcf.MessageContracts.Onvif.SearchState.Completed;

            if (searchCompleted)
                Execute(c => c.EndSearch(new EndSearchRequest(searchToken), CancellationToken.None), required: false);

            return recordings;
        }

        /// <summary>
        /// Single call with no caching and no argument check; the Execute result is cast to the
        /// summary type.
        /// </summary>
        public RecordingSummary GetRecordingSummary(Context context) {

            return (RecordingSummary)Execute(
                c => c.GetRecordingSummary(
                        new GetRecordingSummaryRequest(),
                        context.CancellationToken
                    ).Summary,
                required: false
            );
        }

        public Capabilities5 GetServiceCapabilities(Context context) {
            return (Capabilities5)Execute(
                c => c.GetServiceCapabilities(
                        new GetServiceCapabilitiesRequest(),
                        context.CancellationToken
                    ).Capabilities,
                required: false
            );
        }
    }
}
