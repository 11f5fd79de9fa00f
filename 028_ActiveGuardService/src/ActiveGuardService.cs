/*
 * Connects a host to a remote video-analytics server through a handler. Alarm XML pushed in
 * through OnExternalDataReceived is queued, then drained by a dedicated thread that matches each
 * alarm against configured events and forwards the result as a ServiceEvent. UpdateConfiguration
 * has to run first: its first call stores the parsed connection and starts two background loops.
 * One loop rechecks server status every 60 seconds; the other refreshes the channel target set and
 * the watchlist ID-to-name map. The loops, the parse thread and the request path share
 * configuration, names, targets and the last status and alarm errors, copied under _syncRoot, and
 * every status change reaches the handler as one combined list. ExecuteRequest answers log and
 * service-description queries with serialized text, and Dispose cancels the loops and stops the
 * parse thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;


using Managed.Common;
using Managed.Common.Logging;
using Managed.Common.Serialization;

using Newtonsoft.Json;


using ActiveGuard.Serialization;

namespace ActiveGuard.Service
{
    /// <summary>
    /// Each construction gets a fresh _instanceId Guid for log lines, while _initConfig.Id stays
    /// fixed for the instance's life and tags every log scope as ResourceId.
    /// </summary>
    public class ActiveGuardService: IActiveGuardService, IDisposable
    {
        #region Static
        
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// unchecked is required because the hexadecimal literal is above int.MaxValue; the cast
        /// keeps the bits and yields a negative int. Errors with this code come from the status
        /// check and pass true as the second ServiceError argument, while alarm parse errors use
        /// FalseErrorCode with false.
        /// </summary>
        private static readonly int FailErrorCode = unchecked((int)0x80004005);
        private static readonly int FalseErrorCode = 0x00000001;
        /// <summary>
        /// UpdateServiceStatus sends one error carrying this code when it has nothing else to
        /// report, so the list handed to OnStatus is never empty.
        /// </summary>
        private static readonly int OkErrorCode = 0x00000000;

        #endregion

        #region Private methods

        #region External data parse

        /// <summary>
        /// Turns one queued XML alarm into a ServiceEvent, or returns null. A null result with
        /// alarmError still null means the alarm was ignored: there was no configuration or event
        /// list, no event matched, or an exception was caught and only logged. A non-null
        /// alarmError means the camera is not mapped or the time did not parse, and the parse
        /// thread then reports it as the current alarm error.
        /// </summary>
        private static ServiceEvent ParseExternalData(string content, 
            ActiveGuardServiceConfig config, ServiceConfiguration serviceConfiguration, 
            Dictionary<string, string> watchlistsNames, out ServiceError alarmError)
        {
            // Assigned first so that every return path, including the catch, leaves the out
            // parameter set; a caught exception therefore yields null, which the parse thread
            // stores, replacing any earlier alarm error.
            alarmError = null;
            try
            {
                if (config == null || serviceConfiguration?.Events == null)
                    return null;

                // Malformed XML throws here and lands in the catch below, which logs it and
                // returns null without an alarm error.
                var alarm = XMLSerializer.Deserialize<Alarm>(content);
                // Channels maps the alarm's camera ID string to the host's integer channel, and
                // that channel becomes the event's ChannelId, so an unmapped camera cannot be
                // reported as an event and becomes an error instead.
                if (config.Channels == null || !config.Channels.ContainsKey(alarm.CameraId))
                {
                    Logger.Error("Unknown alarm camera id: \"" + alarm.CameraId + "\"");
                    alarmError = new ServiceError("Unknown alarm camera id: \"" + alarm.CameraId + "\"", false) { ErrorCode = FalseErrorCode };
                    return null;
                }

                // DateTime.TryParse uses the current culture; ToUniversalTime below treats a
                // parsed time without an offset as local time, and a time with an offset is
                // converted from that offset.
                if (!DateTime.TryParse(alarm.EventTime, out var time))
                {
                    Logger.Error("Failed to parse alarm time: \"" + alarm.EventTime + "\"");
                    alarmError = new ServiceError("Failed to parse alarm time: \"" + alarm.EventTime + "\"", false) { ErrorCode = FalseErrorCode };
                    return null;
                }

                List<string> eventIds = new List<string>();
                // Stays empty unless a matching event is of an LPR type and Other1 holds text;
                // several such matches all write the same value, so the order of events does not
                // matter.
                var lpr = "";
                // Every configured event that the alarm matches adds its ID, in configuration
                // order, so one alarm can raise several events at once.
                foreach (var aei in serviceConfiguration.Events)
                {
                    if (IsAlarmMatchToEvent(alarm, aei))
                    {
                        eventIds.Add(aei.Id);
                        
                        if (!string.IsNullOrEmpty(alarm.Other1))
                        {
                            // For example, Other1 = "ABC123" on an Lpr match gives "License plate:
                            // ABC123\n", which EventData places just before the picture line.
                            if (aei.AlarmType == AlarmType.Lpr || aei.AlarmType == AlarmType.AdvancedLpr)
                                lpr = "License plate: " + alarm.Other1 + "\n";
                        }
                    }                    
                }

                // No matching event means the alarm is dropped without an error; Count is never
                // negative, so this is the empty case.
                if (eventIds.Count <= 0)
                    return null;

                // Three outcomes. The text stays "Unknown" when no name map exists yet or the ID
                // is not in it. It becomes the mapped name when the ID is found. It becomes empty
                // when the alarm carries no watchlist ID. An empty result, or a mapped name that
                // is empty, removes the watchlist line from EventData.
                string watchlistName = "Unknown";
                if (watchlistsNames != null)
                {
                    string watchlistId = GetAlarmWatchlistId(alarm);
                    if (!string.IsNullOrEmpty(watchlistId))
                    {
                        if (watchlistsNames.TryGetValue(watchlistId, out string name))
                            watchlistName = name;
                    }
                    else
                    {
                        watchlistName = "";
                    }
                }

                // EventData is a newline-separated text block. For AlertName "X", a watchlist name
                // "W", empty Other1 and Image1Data "AAAA", it reads "Alert name: X\nWatchlist
                // name:W\nPICTURE:data:image/jpg;base64,AAAA\n". There is no space after the colon
                // in "Watchlist name:", and the image string is inserted exactly as received.
                return new ServiceEvent
                {
                    ChannelId = config.Channels[alarm.CameraId],
                    Time = time.ToUniversalTime(),
                    Events = eventIds.ToArray(),
                    EventData = 
                        !string.IsNullOrEmpty(watchlistName) ? 
                        "Alert name: " + alarm.AlertName + "\nWatchlist name:" + watchlistName + "\n" + lpr + "PICTURE:data:image/jpg;base64," + alarm.Image1Data + "\n":
                        "Alert name: " + alarm.AlertName + "\n" + lpr + "PICTURE:data:image/jpg;base64," + alarm.Image1Data + "\n"
                };
            }
            catch (Exception ex)
            {
                // The exception is only logged; control falls through to return null, with
                // alarmError still null.
                Logger.Trace(ex);
                Logger.Warn(() => ex.Message ?? "");
            }

            return null;
        }

        /// <summary>
        /// Returns the watchlist ID carried in Other2, or "" when Other2 is null. For the three
        /// registered-detection alert names below, only the part before the first underscore is
        /// kept: Other2 "list7_a_b" gives "list7", and an Other2 without an underscore is returned
        /// whole. Any other alert name returns Other2 unchanged, underscores included. AlertName
        /// must be non-null, because Equals is called on it.
        /// </summary>
        private static string GetAlarmWatchlistId(Alarm alarm)
        {
            if (alarm.Other2 == null)
                return "";

            if (alarm.AlertName.Equals("Registered license plate detection") ||
                alarm.AlertName.Equals("Registered code detection") || 
                alarm.AlertName.Equals("Registered container detection")) // Registered box-matching-list_person1_person1 -> Registered box-matching-list_person1
            {                        
                int idx = alarm.Other2.IndexOf("_");
                if (idx >= 0)
                    return alarm.Other2.Substring(0, idx);
            }

            return alarm.Other2;
        }

        /// <summary>
        /// Each block ties alert names to one alarm type in both directions: an alarm with one of
        /// the type's names matches only events of that type, and an event of that type accepts
        /// only those names. An alert name that belongs to no block matches only events whose type
        /// appears in none of the blocks. Watchlists are checked only after the type agrees.
        /// string.Equals is ordinal and case-sensitive, so a name that differs only in case counts
        /// as unknown.
        /// </summary>
        private static bool IsAlarmMatchToEvent(Alarm alarm, Event eventInfo)
        {
            if ((alarm.AlertName.Equals("Registered people detection") && eventInfo.AlarmType != AlarmType.People) ||
                (!alarm.AlertName.Equals("Registered people detection") && eventInfo.AlarmType == AlarmType.People))
                return false;

            if ((alarm.AlertName.Equals("Registered face detection") && eventInfo.AlarmType != AlarmType.Face) ||
                (!alarm.AlertName.Equals("Registered face detection") && eventInfo.AlarmType == AlarmType.Face))
                return false;

            if ((alarm.AlertName.Equals("Registered vehicle detection") && eventInfo.AlarmType != AlarmType.Vehicle) ||
                (!alarm.AlertName.Equals("Registered vehicle detection") && eventInfo.AlarmType == AlarmType.Vehicle))
                return false;

            // The three server-condition alert names in this block and the next two are each tied
            // one-to-one to their own alarm type by the same two-way rule.
            if ((alarm.AlertName.Equals("i-PRO Active Guard Server system error") && eventInfo.AlarmType != AlarmType.I_PROServerSystemError) ||
                (!alarm.AlertName.Equals("i-PRO Active Guard Server system error") && eventInfo.AlarmType == AlarmType.I_PROServerSystemError))
                return false;

            if ((alarm.AlertName.Equals("AI server reach the max disk space") && eventInfo.AlarmType != AlarmType.AIServerReachMaxDiskSpace) ||
                (!alarm.AlertName.Equals("AI server reach the max disk space") && eventInfo.AlarmType == AlarmType.AIServerReachMaxDiskSpace))
                return false;

            if ((alarm.AlertName.Equals("AI server exceed the receiving data limit") && eventInfo.AlarmType != AlarmType.AIServerExceedReceivingDataLimit) ||
                (!alarm.AlertName.Equals("AI server exceed the receiving data limit") && eventInfo.AlarmType == AlarmType.AIServerExceedReceivingDataLimit))
                return false;

            // Lpr accepts only the plain "License plate detection" name. The registered and
            // unregistered plate names belong to AdvancedLpr in the next block, so Lpr and
            // AdvancedLpr never both match one alarm.
            if ((alarm.AlertName.Equals("License plate detection") && eventInfo.AlarmType != AlarmType.Lpr) ||
                (!alarm.AlertName.Equals("License plate detection") && eventInfo.AlarmType == AlarmType.Lpr))
                return false;

            // Grouped form of the same two-way rule: an alarm with any of these three names needs
            // an AdvancedLpr event, and an AdvancedLpr event needs one of the three. "Registered
            // advanced vehicle detection" belongs here, not to Vehicle, whose block accepts only
            // "Registered vehicle detection".
            if ((eventInfo.AlarmType != AlarmType.AdvancedLpr &&
                 (alarm.AlertName.Equals("Registered license plate detection") || alarm.AlertName.Equals("Registered advanced vehicle detection") ||
                  alarm.AlertName.Equals("Unregistered license plate detection"))) ||
                (eventInfo.AlarmType == AlarmType.AdvancedLpr &&
                 !alarm.AlertName.Equals("Registered license plate detection") && !alarm.AlertName.Equals("Registered advanced vehicle detection") &&
                 !alarm.AlertName.Equals("Unregistered license plate detection")))
                return false;

            // Ocr takes both the registered and the unregistered code names, and Container, below,
            // takes three container names in the same way.
            if ((eventInfo.AlarmType != AlarmType.Ocr && (alarm.AlertName.Equals("Registered code detection") || alarm.AlertName.Equals("Unregistered code detection"))) ||
                (eventInfo.AlarmType == AlarmType.Ocr && !alarm.AlertName.Equals("Registered code detection") && !alarm.AlertName.Equals("Unregistered code detection")))
                return false;

            if ((eventInfo.AlarmType != AlarmType.Container && (alarm.AlertName.Equals("Registered container detection") || alarm.AlertName.Equals("Registered advanced container detection") ||
                alarm.AlertName.Equals("Unregistered container detection"))) ||
                (eventInfo.AlarmType == AlarmType.Container && !alarm.AlertName.Equals("Registered container detection") && !alarm.AlertName.Equals("Registered advanced container detection") &&
                 !alarm.AlertName.Equals("Unregistered container detection")))
                return false;

            // The plain "Code detection" and "Container detection" names map to the unregistered
            // types, separate from the "Unregistered code detection" and "Unregistered container
            // detection" names that the blocks above assign to Ocr and Container.
            if ((alarm.AlertName.Equals("Code detection") && eventInfo.AlarmType != AlarmType.UnregisteredOcr) ||
                (!alarm.AlertName.Equals("Code detection") && eventInfo.AlarmType == AlarmType.UnregisteredOcr))
                return false;

            if ((alarm.AlertName.Equals("Container detection") && eventInfo.AlarmType != AlarmType.UnregisteredContainer) ||
                (!alarm.AlertName.Equals("Container detection") && eventInfo.AlarmType == AlarmType.UnregisteredContainer))
                return false;

            // An event without watchlists accepts any alarm of its type, whatever watchlist ID the
            // alarm carries.
            if (eventInfo.Watchlists == null || eventInfo.Watchlists.Length == 0)
                return true;

            // The ID is derived exactly as in ParseExternalData, so a registered plate alarm with
            // Other2 "list7_a" matches an event watchlist whose Id is "list7". An alarm with null
            // Other2 yields "" and matches only an entry whose Id is the empty string.
            string watchlistId = GetAlarmWatchlistId(alarm);
            foreach (var awe in eventInfo.Watchlists)
            {
                if (awe.Id.Equals(watchlistId))
                    return true;
            }

            return false;
        }

        #endregion

        #region ActiveGuard REST calls

        /// <summary>
        /// Returns null when the server answers GET /ai/system/info with 200 and a body that
        /// deserializes; otherwise it returns a ServiceError. Every caller reads null as healthy.
        /// The parsed information is discarded, so only the response shape is checked. Exceptions,
        /// cancellation included, come back as an error rather than being thrown.
        /// </summary>
        private static async System.Threading.Tasks.Task<ServiceError> 
        GetActiveGuardStatusAsync(Connection connectionInfo, CancellationToken cancellationToken)
        {
            try
            {
                // UriBuilder with scheme, host and port gives the root URI, which serves both as
                // the credential-cache prefix and as BaseAddress; the relative request path
                // resolves against it.
                var uri = new UriBuilder(connectionInfo.IsHttps ? "https" : "http", connectionInfo.Host, connectionInfo.Port).Uri;
                var credentialCache = new CredentialCache();
                // Digest is the only scheme registered for this URI, so the handler answers only a
                // Digest challenge with these credentials. A new handler and client are built per
                // call, and disposing the client in the using block also disposes the handler.
                credentialCache.Add(uri, "Digest", new NetworkCredential(connectionInfo.Username, connectionInfo.Password));

                var httpClientHandler = new System.Net.Http.HttpClientHandler
                {
                    Credentials = credentialCache
                };

                using (var httpClient = new System.Net.Http.HttpClient(httpClientHandler) { BaseAddress = uri })
                using (var message = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, "/ai/system/info"))
                using (var response = await httpClient.SendAsync(message, cancellationToken))
                {
                    // Any status other than 200 counts as failure, including other 2xx codes, and
                    // yields FailErrorCode.
                    if (response.StatusCode != System.Net.HttpStatusCode.OK)
                    {
                        return new ServiceError(
                            $"Failed to get ActiveGuard server system information. HTTP response code: {response.StatusCode}", true)
                        {ErrorCode = FailErrorCode};
                    }

                    return !Serializer.TryDeserialize<ActiveGuardSystemInformation>(await response.Content.ReadAsStringAsync(),
                        out _)
                        ? new ServiceError("Failed to parse ActiveGuard server response with system information.", true)
                            {ErrorCode = FailErrorCode}
                        : null;
                }
            }
            catch (Exception ex)
            {
                // Trim strips surrounding whitespace and line breaks from the message. The
                // exception's HResult becomes ErrorCode, unlike the two HTTP-level failures above,
                // which use FailErrorCode.
                return new ServiceError("Failed to parse ActiveGuard server system information. Error: " + ex.Message.Trim(), true) {ErrorCode = ex.HResult};
            }
        }

        /// <summary>
        /// Posts a list request to the shared matching-list endpoint with only the face section
        /// set, its search type "list", and returns the parsed response. It returns null for a null
        /// connection, a non-200 status, an unparseable body, or any caught exception. The five
        /// other watchlist methods follow the same steps and differ only in request and response
        /// types.
        /// </summary>
        private static async System.Threading.Tasks.Task<FaceWatchlistResponse>
        GetFaceWatchlistAsync(Connection connectionInfo, CancellationToken cancellationToken)
        {
            try
            {
                if (connectionInfo == null)
                    return null;

                var uri = new UriBuilder(connectionInfo.IsHttps ? "https" : "http", connectionInfo.Host, connectionInfo.Port).Uri;
                var credentialCache = new CredentialCache();
                credentialCache.Add(uri, "Digest", new NetworkCredential(connectionInfo.Username, connectionInfo.Password));

                var httpClientHandler = new System.Net.Http.HttpClientHandler
                {
                    Credentials = credentialCache
                };
                using (var httpClient = new System.Net.Http.HttpClient(httpClientHandler) { BaseAddress = uri })
                using (var message = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, "/ai/v1.0/matchinglist/list"))
                {
                    // The request body alone selects which category of list comes back, since all
                    // six watchlist methods post to the same URL.
                    string requestData = JsonConvert.SerializeObject(new FaceWatchlistRequest() 
                    { 
                        SectionFace = new FaceSectionInfo 
                        { 
                            SearchType = "list"
                        }
                    });

                    // The JSON is sent as UTF-8 with content type application/json.
                    message.Content = new System.Net.Http.StringContent(requestData, Encoding.UTF8, "application/json");

                    using (var response = await httpClient.SendAsync(message, cancellationToken))
                    {
                        if (response.StatusCode != System.Net.HttpStatusCode.OK)
                        {
                            // The lambda overload builds the message only when the Error level is
                            // enabled.
                            Logger.Error(() => $"Failed to get face watchlist. HTTP response code: {response.StatusCode}");
                            return null;
                        }

                        if (Serializer.TryDeserialize<FaceWatchlistResponse>(await response.Content.ReadAsStringAsync(), out var res))
                            return res;

                        Logger.Error(() => "Failed to parse face watchlist response.");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Trace(ex);
                Logger.Warn(() => ex.Message ?? "");
            }

            return null;
        }

        /// <summary>
        /// Same steps as GetFaceWatchlistAsync, with a PeopleWatchlistRequest body serialized as
        /// constructed. A null result makes both callers skip the people category.
        /// </summary>
        private static async System.Threading.Tasks.Task<PeopleWatchlistResponse>
        GetPeopleWatchlistAsync(Connection connectionInfo, CancellationToken cancellationToken)
        {
            try
            {
                if (connectionInfo == null)
                    return null;

                var uri = new UriBuilder(connectionInfo.IsHttps ? "https" : "http", connectionInfo.Host, connectionInfo.Port).Uri;
                var credentialCache = new CredentialCache();
                credentialCache.Add(uri, "Digest", new NetworkCredential(connectionInfo.Username, connectionInfo.Password));

                var httpClientHandler = new System.Net.Http.HttpClientHandler
                {
                    Credentials = credentialCache
                };
                using (var httpClient = new System.Net.Http.HttpClient(httpClientHandler) { BaseAddress = uri })
                using (var message = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, "/ai/v1.0/matchinglist/list"))
                {
                    string requestData = JsonConvert.SerializeObject(new PeopleWatchlistRequest());

                    message.Content = new System.Net.Http.StringContent(requestData, Encoding.UTF8, "application/json");

                    using (var response = await httpClient.SendAsync(message, cancellationToken))
                    {
                        if (response.StatusCode != System.Net.HttpStatusCode.OK)
                        {
                            Logger.Error(() => $"Failed to get people watchlist. HTTP response code: {response.StatusCode}");
                            return null;
                        }

                        if (Serializer.TryDeserialize<PeopleWatchlistResponse>(await response.Content.ReadAsStringAsync(), out var res))
                            return res;

                        Logger.Error(() => "Failed to parse people watchlist response.");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Trace(ex);
                Logger.Warn(() => ex.Message ?? "");
            }

            return null;
        }

        /// <summary>
        /// Same steps as GetFaceWatchlistAsync, with a VehicleWatchlistRequest body; on null,
        /// callers leave out the vehicle category.
        /// </summary>
        private static async System.Threading.Tasks.Task<VehicleWatchlistResponse>
            GetVehicleWatchlistAsync(Connection connectionInfo, CancellationToken cancellationToken)
        {
            try
            {
                if (connectionInfo == null)
                    return null;

                var uri = new UriBuilder(connectionInfo.IsHttps ? "https" : "http", connectionInfo.Host, connectionInfo.Port).Uri;
                var credentialCache = new CredentialCache();
                credentialCache.Add(uri, "Digest", new NetworkCredential(connectionInfo.Username, connectionInfo.Password));

                var httpClientHandler = new System.Net.Http.HttpClientHandler
                {
                    Credentials = credentialCache
                };
                using (var httpClient = new System.Net.Http.HttpClient(httpClientHandler) { BaseAddress = uri })
                using (var message = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, "/ai/v1.0/matchinglist/list"))
                {
                    string requestData = JsonConvert.SerializeObject(new VehicleWatchlistRequest());

                    message.Content = new System.Net.Http.StringContent(requestData, Encoding.UTF8, "application/json");

                    using (var response = await httpClient.SendAsync(message, cancellationToken))
                    {
                        if (response.StatusCode != System.Net.HttpStatusCode.OK)
                        {
                            Logger.Error(() => $"Failed to get vehicle watchlist. HTTP response code: {response.StatusCode}");
                            return null;
                        }

                        if (Serializer.TryDeserialize<VehicleWatchlistResponse>(await response.Content.ReadAsStringAsync(), out var res))
                            return res;

                        Logger.Error(() => "Failed to parse vehicle watchlist response.");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Trace(ex);
                Logger.Warn(() => ex.Message ?? "");
            }

            return null;
        }

        /// <summary>
        /// Same steps as GetFaceWatchlistAsync, with an LprWatchlistRequest body.
        /// GetServiceDescriptionResponse publishes these lists under AlarmType.AdvancedLpr, not
        /// Lpr.
        /// </summary>
        private static async System.Threading.Tasks.Task<LprWatchlistResponse>
            GetLprWatchlistAsync(Connection connectionInfo, CancellationToken cancellationToken)
        {
            try
            {
                if (connectionInfo == null)
                    return null;

                var uri = new UriBuilder(connectionInfo.IsHttps ? "https" : "http", connectionInfo.Host, connectionInfo.Port).Uri;
                var credentialCache = new CredentialCache();
                credentialCache.Add(uri, "Digest", new NetworkCredential(connectionInfo.Username, connectionInfo.Password));

                var httpClientHandler = new System.Net.Http.HttpClientHandler
                {
                    Credentials = credentialCache
                };
                using (var httpClient = new System.Net.Http.HttpClient(httpClientHandler) { BaseAddress = uri })
                using (var message = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, "/ai/v1.0/matchinglist/list"))
                {
                    string requestData = JsonConvert.SerializeObject(new LprWatchlistRequest());

                    message.Content = new System.Net.Http.StringContent(requestData, Encoding.UTF8, "application/json");

                    using (var response = await httpClient.SendAsync(message, cancellationToken))
                    {
                        if (response.StatusCode != System.Net.HttpStatusCode.OK)
                        {
                            Logger.Error(() => $"Failed to get LPR watchlist. HTTP response code: {response.StatusCode}");
                            return null;
                        }

                        if (Serializer.TryDeserialize<LprWatchlistResponse>(await response.Content.ReadAsStringAsync(), out var res))
                            return res;

                        Logger.Error(() => "Failed to parse LPR watchlist response.");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Trace(ex);
                Logger.Warn(() => ex.Message ?? "");
            }

            return null;
        }

        /// <summary>
        /// Same steps as GetFaceWatchlistAsync, with an OcrWatchlistRequest body; its lists feed
        /// the Ocr category.
        /// </summary>
        private static async System.Threading.Tasks.Task<OcrWatchlistResponse>
            GetOcrWatchlistAsync(Connection connectionInfo, CancellationToken cancellationToken)
        {
            try
            {
                if (connectionInfo == null)
                    return null;

                var uri = new UriBuilder(connectionInfo.IsHttps ? "https" : "http", connectionInfo.Host, connectionInfo.Port).Uri;
                var credentialCache = new CredentialCache();
                credentialCache.Add(uri, "Digest", new NetworkCredential(connectionInfo.Username, connectionInfo.Password));

                var httpClientHandler = new System.Net.Http.HttpClientHandler
                {
                    Credentials = credentialCache
                };
                using (var httpClient = new System.Net.Http.HttpClient(httpClientHandler) { BaseAddress = uri })
                using (var message = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, "/ai/v1.0/matchinglist/list"))
                {
                    string requestData = JsonConvert.SerializeObject(new OcrWatchlistRequest());

                    message.Content = new System.Net.Http.StringContent(requestData, Encoding.UTF8, "application/json");

                    using (var response = await httpClient.SendAsync(message, cancellationToken))
                    {
                        if (response.StatusCode != System.Net.HttpStatusCode.OK)
                        {
                            Logger.Error(() => $"Failed to get OCR watchlist. HTTP response code: {response.StatusCode}");
                            return null;
                        }

                        if (Serializer.TryDeserialize<OcrWatchlistResponse>(await response.Content.ReadAsStringAsync(), out var res))
                            return res;

                        Logger.Error(() => "Failed to parse OCR watchlist response.");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Trace(ex);
                Logger.Warn(() => ex.Message ?? "");
            }

            return null;
        }

        /// <summary>
        /// Same steps as GetFaceWatchlistAsync, with a ContainerWatchlistRequest body; its lists
        /// feed the Container category.
        /// </summary>
        private static async System.Threading.Tasks.Task<ContainerWatchlistResponse>
            GetContainerWatchlistAsync(Connection connectionInfo, CancellationToken cancellationToken)
        {
            try
            {
                if (connectionInfo == null)
                    return null;

                var uri = new UriBuilder(connectionInfo.IsHttps ? "https" : "http", connectionInfo.Host, connectionInfo.Port).Uri;
                var credentialCache = new CredentialCache();
                credentialCache.Add(uri, "Digest", new NetworkCredential(connectionInfo.Username, connectionInfo.Password));

                var httpClientHandler = new System.Net.Http.HttpClientHandler
                {
                    Credentials = credentialCache
                };
                using (var httpClient = new System.Net.Http.HttpClient(httpClientHandler) { BaseAddress = uri })
                using (var message = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, "/ai/v1.0/matchinglist/list"))
                {
                    string requestData = JsonConvert.SerializeObject(new ContainerWatchlistRequest());

                    message.Content = new System.Net.Http.StringContent(requestData, Encoding.UTF8, "application/json");

                    using (var response = await httpClient.SendAsync(message, cancellationToken))
                    {
                        if (response.StatusCode != System.Net.HttpStatusCode.OK)
                        {
                            Logger.Error(() => $"Failed to get container watchlist. HTTP response code: {response.StatusCode}");
                            return null;
                        }

                        if (Serializer.TryDeserialize<ContainerWatchlistResponse>(await response.Content.ReadAsStringAsync(), out var res))
                            return res;

                        Logger.Error(() => "Failed to parse container watchlist response.");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Trace(ex);
                Logger.Warn(() => ex.Message ?? "");
            }

            return null;
        }

        /// <summary>
        /// Fetches GET /ai/v1.0/cameras/info. Both callers walk ResultBody.SystemTypeLists, then
        /// each SrvIdList, then each Cameras entry, mapping CameraId through config.Channels. A
        /// null result makes UpdateTargetsList keep the current targets, and makes the service
        /// description carry an empty channel array.
        /// </summary>
        private static async System.Threading.Tasks.Task<CamerasInfoResponse>
        GetCamerasInfoAsync(Connection connectionInfo, CancellationToken cancellationToken)
        {
            try
            {
                if (connectionInfo == null)
                    return null;

                var uri = new UriBuilder(connectionInfo.IsHttps ? "https" : "http", connectionInfo.Host, connectionInfo.Port).Uri;
                var credentialCache = new CredentialCache();
                credentialCache.Add(uri, "Digest", new NetworkCredential(connectionInfo.Username, connectionInfo.Password));

                var httpClientHandler = new System.Net.Http.HttpClientHandler
                {
                    Credentials = credentialCache
                };

                using (var httpClient = new System.Net.Http.HttpClient(httpClientHandler) { BaseAddress = uri })
                using (var message = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, "/ai/v1.0/cameras/info"))
                using (var response = await httpClient.SendAsync(message, cancellationToken))
                {
                    if (response.StatusCode != System.Net.HttpStatusCode.OK)
                    {
                        Logger.Error(() => $"Failed to get ActiveGuard cameras information. HTTP response code: {response.StatusCode}");
                        return null;
                    }

                    if (Serializer.TryDeserialize<CamerasInfoResponse>(await response.Content.ReadAsStringAsync(), out var res))
                        return res;

                    Logger.Error(() => "Failed to parse ActiveGuard cameras information response.");
                }
            }
            catch (Exception ex)
            {
                Logger.Trace(ex);
                Logger.Warn(() => ex.Message ?? "");
            }

            return null;
        }

        #endregion

        #region Log

        /// <summary>
        /// Reads log entries for this instance's Id from the log store. The constructor throws on a
        /// null config, so the Id is present; a null response or entry list is logged as an empty
        /// count.
        /// </summary>
        private LogResponse GetLogResponse(LogRequest logRequest)
        {
            Logger.Trace("");

            int? id = _initConfig?.Id;
            var response = id.HasValue ? Logging.GetLog(id.Value, logRequest) : null;
            
            Logger.Trace($"Count:{response?.Entries?.Count}");

            return response;
        }

        #endregion

        #region Service description

        /// <summary>
        /// Status loop, started once by the first UpdateConfiguration call. Every 60 seconds (60000
        /// ms) it rechecks the server. Only when the result differs from the stored _statusError
        /// does it report the new status with the last alarm error, store it and update the
        /// connected state. Being async void, it ends on cancellation or on an exception caught
        /// below, which is logged and stops the loop.
        /// </summary>
        private async void UpdateStatusAsync(CancellationToken cancellationToken)
        {
            try
            {
                while (true)
                {
                    // A cancellation arriving during the status call comes back as an error value
                    // rather than an exception, so it is seen here on the next pass or by the
                    // cancelable delay below.
                    cancellationToken.ThrowIfCancellationRequested();
                    
                    Connection connectionInfo;
                    lock (_syncRoot)
                    {
                        // The connection is copied under the lock and used outside it; a
                        // concurrent UpdateConfiguration can swap it between passes, but not
                        // during one.
                        connectionInfo = _serviceConfiguration?.Connection;
                    }

                    if (connectionInfo != null)
                    {
                        var activeGuardSsStatus = await GetActiveGuardStatusAsync(connectionInfo, cancellationToken);

                        ServiceError currentStatusError;
                        ServiceError currentAlarmError;

                        lock (_syncRoot)
                        {
                            currentStatusError = _statusError;
                            currentAlarmError = _alarmError;
                        }

                        // Three cases count as a change: an error cleared (new null, old set), an
                        // error raised (new set, old null), or two errors that ServiceError.Equals
                        // finds different. Both null means still healthy, so nothing is sent, and
                        // repeated errors that compare equal are not re-sent.
                        if ((activeGuardSsStatus == null && currentStatusError != null) ||
                            (activeGuardSsStatus != null && currentStatusError == null) ||
                            (activeGuardSsStatus != null && currentStatusError != null && !activeGuardSsStatus.Equals(currentStatusError)))
                        {
                            // Combining the fresh status error with the last alarm error keeps a
                            // report from hiding an outstanding alarm problem. The parse thread
                            // builds the same combined list, in the same order.
                            List<ServiceError> statusErrorList = new List<ServiceError>();
                            if (activeGuardSsStatus != null)
                                statusErrorList.Add(activeGuardSsStatus);

                            if (currentAlarmError != null)
                                statusErrorList.Add(currentAlarmError);

                            UpdateServiceStatus(statusErrorList);

                            lock (_syncRoot)
                            {
                                _statusError = activeGuardSsStatus;
                            }

                            // Runs after _statusError is stored, because UpdateConnectedStatus
                            // reads the stored field, not this local value.
                            UpdateConnectedStatus();
                        }
                    }
                    // Dispose cancels the token, and the delay then throws
                    // OperationCanceledException, which the first catch below swallows.
                    await System.Threading.Tasks.Task.Delay(60000, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing, the processor thread is just going down
            }
            catch (Exception ex)
            {
                Logger.Trace(ex);
                Logger.Warn(() => ex.Message ?? "");
            }
        }

        /// <summary>
        /// Second background loop, started once when UpdateConfiguration first seeds _targets.
        /// Every 60 seconds it refreshes the target set from the server's camera list when channels
        /// are configured. It then rebuilds the whole watchlist ID-to-name map that the parse
        /// thread uses to label watchlists in events.
        /// </summary>
        private async void PollTargetsFromServiceAsync(CancellationToken cancellationToken)
        {
            try
            {
                while (true)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    CamerasInfoResponse camerasInfoResponse;
                    Dictionary<string, string> watchlistsNames;
                    Connection connectionInfo;
                    ActiveGuardServiceConfig config;

                    lock (_syncRoot)
                    {
                        connectionInfo = _serviceConfiguration?.Connection;
                        config = _config;
                    }

                    // _targets is seeded before this loop starts, so in practice the test turns on
                    // config.Channels; with no channel map, the seeded target set stays as it is.
                    if (_targets != null && config.Channels != null)
                    {
                        camerasInfoResponse = await GetCamerasInfoAsync(connectionInfo, cancellationToken);
                        UpdateTargetsList(camerasInfoResponse, config);
                    }

                    // The map is rebuilt from scratch and swapped in under the lock, so the parse
                    // thread sees either the old dictionary or the new one, never one half filled.
                    // If every request fails, the map is empty rather than null, and
                    // ParseExternalData shows "Unknown" for any watchlist ID.
                    watchlistsNames = await GetWatchlistsNames(config, connectionInfo, cancellationToken);
                    lock (_syncRoot)
                    {
                        _watchlistsNames = watchlistsNames;
                    }

                    await System.Threading.Tasks.Task.Delay(60000, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing, the processor thread is just going down
            }
            catch (Exception ex)
            {
                Logger.Trace(ex);
                Logger.Warn(() => ex.Message ?? "");
            }
        }

        /// <summary>
        /// Replaces _targets with the configured channels whose cameras the server reports now, and
        /// tells the handler only the difference. For example, old {1, 2} and reported {2, 3} give
        /// added [3] and removed [1], so the handler gets UpdateServiceTargetList([3], [1]). A null
        /// response or ResultBody returns early and keeps the old set, but a response with no
        /// cameras removes every target.
        /// </summary>
        private void UpdateTargetsList(CamerasInfoResponse cameras, ActiveGuardServiceConfig config)
        {
            try
            {
                if (cameras?.ResultBody == null)
                    return;

                // A HashSet drops duplicates, so two cameras mapped to one channel yield a single
                // target.
                HashSet<int> newTargets = new HashSet<int>();
                // Cameras sit three levels deep; a camera whose ID is not a key in Channels is
                // skipped, so only mapped cameras become targets.
                foreach (var cst in cameras?.ResultBody.SystemTypeLists)
                {
                    foreach (var csl in cst.SrvIdList)
                    {
                        foreach (var ci in csl.Cameras)
                        {
                            if (config.Channels.TryGetValue(ci.CameraId, out var channelId))
                                newTargets.Add(channelId);                                 
                        }
                    }
                }

                var addedTargets = new List<int>();
                foreach (int target in newTargets)
                {
                    if (!_targets.Contains(target))
                        addedTargets.Add(target);
                }

                var removedTargets = new List<int>();
                foreach (int target in _targets)
                {
                    if (!newTargets.Contains(target))
                        removedTargets.Add(target);
                }

                // Swapped in before the handler call, so the next poll diffs against this set even
                // if the call throws, which the catch below only logs.
                _targets = newTargets;


                // An unchanged camera list produces no handler call and no log line.
                if (addedTargets.Count > 0 || removedTargets.Count > 0)
                {
                    if (addedTargets.Count > 0)
                        Logger.Info("Added targets: {" + ConvertTargetsToString(addedTargets) + "}");


                    if (removedTargets.Count > 0)
                        Logger.Info("Removed targets: {" + ConvertTargetsToString(removedTargets) + "}");

                    _handler?.UpdateServiceTargetList(addedTargets.ToArray(), removedTargets.ToArray());
                }
            }
            catch (Exception ex)
            {
                Logger.Trace(ex);
                Logger.Warn(() => ex.Message ?? "");
            }
        }

        /// <summary>
        /// Does nothing while a thread exists. Resetting the termination event first clears a Set
        /// left by an earlier stop, which would otherwise make the new thread exit at once.
        /// </summary>
        private void StartExternalDataParseThread()
        {
            if (_externalDataParseThread != null)
                return;

            _externalDataParseThreadTerminationEvent.Reset();

            _externalDataParseThread = new Thread(ExternalDataParseThreadProc);
            _externalDataParseThread.Start();
        }

        /// <summary>
        /// Sets the termination event and blocks in Join until the thread leaves its loop; the
        /// field is then cleared so a later start can create a new thread.
        /// </summary>
        private void StopExternalDataParseThread()
        {
            if (_externalDataParseThread == null)
                return;

            _externalDataParseThreadTerminationEvent.Set();

            _externalDataParseThread.Join();
            _externalDataParseThread = null;
        }

        /// <summary>
        /// Consumer side of the alarm queue, running under this instance's log scope. Each wake
        /// moves every queued payload to a local queue, takes one snapshot of configuration and
        /// names, then parses the items one by one. Each item sends its event to the handler,
        /// followed by a status report.
        /// </summary>
        private void ExternalDataParseThreadProc()
        {
            using (Logger.PushScopeProperties(GetLogScope()))
                {
                var waitHandleList = new WaitHandle[]
                {
                    _externalDataNewItemEvent,
                    _externalDataParseThreadTerminationEvent
                };

                var localQueue = new Queue<string>();

                // WaitAny returns the index of a signaled handle: 0 for new data and 1 for
                // termination, which ends the loop. When both are set it returns the lower index,
                // so a pending new-item signal is handled once more before termination is seen.
                // Because the AutoResetEvent can fold several Set calls into one wake, the whole
                // shared queue is drained each time.
                while (WaitHandle.WaitAny(waitHandleList) != 1)
                {
                    // Items are moved under the queue's own lock, so OnExternalDataReceived waits
                    // only for this copy, not for parsing or handler calls.
                    lock (((System.Collections.ICollection)_externalDataQueue).SyncRoot)
                    {
                        while (_externalDataQueue.Count > 0)
                            localQueue.Enqueue(_externalDataQueue.Dequeue());
                    }

                    ServiceConfiguration serviceConfiguration;
                    ActiveGuardServiceConfig config;
                    Dictionary<string, string> watchlistsNames;

                    // One snapshot serves the whole batch; a configuration or name change made
                    // mid-batch takes effect on the next wake.
                    lock (_syncRoot)
                    {
                        serviceConfiguration = _serviceConfiguration;
                        config = _config;
                        watchlistsNames = _watchlistsNames;
                    }

                    // ReSharper disable once InconsistentlySynchronizedField
                    while (localQueue.Count > 0)
                    {
                        var content = localQueue.Dequeue();
                        // A status report follows every item, even one that raised no event. An
                        // item without an error reports only the current status error, or OK, so
                        // an earlier alarm error drops out of the reported list.
                        var e = ParseExternalData(content, config, serviceConfiguration, watchlistsNames, out var alarmError);
                        if (e != null)
                            _handler?.OnEvent(e);

                        ServiceError currentStatusError;
                        lock (_syncRoot)
                        {
                            currentStatusError = _statusError;
                        }

                        List<ServiceError> statusErrorList = new List<ServiceError>();

                        if (currentStatusError != null)
                            statusErrorList.Add(currentStatusError);

                        if (alarmError != null)
                            statusErrorList.Add(alarmError);

                        UpdateServiceStatus(statusErrorList);

                        lock (_syncRoot)
                        {
                            // Stored after the report so that UpdateStatusAsync includes the
                            // latest alarm error the next time it reports a status change.
                            _alarmError = alarmError;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the service description: six watchlist requests in sequence, then one camera
        /// request. A watchlist category is listed only if its request returned at least one list;
        /// six types that take no watchlists are always listed, with null Watchlists. Channels are
        /// the configured channel numbers of the cameras the server reports. A failed request
        /// shrinks the answer instead of throwing, because each request method returns null on
        /// failure.
        /// </summary>
        private static async System.Threading.Tasks.Task<ServiceDescriptionResponse>
            GetServiceDescriptionResponse(
                ActiveGuardServiceConfig config, Connection connectionInfo, ServiceDescriptionRequest serviceDescriptionRequest,
                CancellationToken cancellationToken)
        {
            #region Watchlists

            // Each request is awaited before the next starts, so the total time is the sum of the
            // six watchlist calls plus the camera call.
            var faceResponse = await GetFaceWatchlistAsync(connectionInfo, cancellationToken);
            var faceWatchlists = new List<Watchlist>();
            if (faceResponse?.ResultBody != null)
            {
                // Face entries carry first and last names instead of a list name: they are joined
                // with a space and trimmed. When both are missing or blank, the name is "Unknown"
                // plus a counter from 1, so two nameless entries become "Unknown1" and "Unknown2".
                // First name "A" with a null last name gives "A".
                int emptyIndex = 1;

                foreach (var element in faceResponse.ResultBody.MatchingLists)
                {
                    string name = ((element.FirstName ?? "") + " " + (element.LastName ?? "")).Trim();
                    if (string.IsNullOrEmpty(name))
                        name = $"Unknown{emptyIndex++}";

                    faceWatchlists.Add(new Watchlist
                    {
                        Id = element.WatchlistID,
                        Name = name
                    });
                }
            }

            var peopleResponse = await GetPeopleWatchlistAsync(connectionInfo, cancellationToken);
            var peopleWatchlists = new List<Watchlist>();
            if (peopleResponse?.ResultBody != null)
            {
                foreach (var element in peopleResponse.ResultBody.MatchingLists)
                {
                    peopleWatchlists.Add(new Watchlist
                    {
                        Id = element.WatchlistID,
                        Name = element.WatchlistName
                    });
                }
            }

            var vehicleResponse = await GetVehicleWatchlistAsync(connectionInfo, cancellationToken);
            var vehicleWatchlists = new List<Watchlist>();
            if (vehicleResponse?.ResultBody != null)
            {
                foreach (var element in vehicleResponse.ResultBody.MatchingLists)
                {
                    vehicleWatchlists.Add(new Watchlist
                    {
                        Id = element.WatchlistID,
                        Name = element.WatchlistName
                    });
                }
            }

            var lprResponse = await GetLprWatchlistAsync(connectionInfo, cancellationToken);
            var lprWatchlists = new List<Watchlist>();
            if (lprResponse?.ResultBody != null)
            {
                foreach (var element in lprResponse.ResultBody.MatchingLists)
                {
                    lprWatchlists.Add(new Watchlist
                    {
                        Id = element.WatchlistID,
                        Name = element.WatchlistName
                    });
                }
            }

            var ocrResponse = await GetOcrWatchlistAsync(connectionInfo, cancellationToken);
            var ocrWatchlists = new List<Watchlist>();
            if (ocrResponse?.ResultBody != null)
            {
                foreach (var element in ocrResponse.ResultBody.MatchingLists)
                {
                    ocrWatchlists.Add(new Watchlist
                    {
                        Id = element.WatchlistID,
                        Name = element.WatchlistName
                    });
                }
            }

            var containerResponse = await GetContainerWatchlistAsync(connectionInfo, cancellationToken);
            var containerWatchlists = new List<Watchlist>();
            if (containerResponse?.ResultBody != null)
            {
                foreach (var element in containerResponse.ResultBody.MatchingLists)
                {
                    containerWatchlists.Add(new Watchlist
                    {
                        Id = element.WatchlistID,
                        Name = element.WatchlistName
                    });
                }
            }

            #endregion
            #region Alarm descriptions 

            var alarmDescriptions = new List<AlarmDescription>();

            if (faceWatchlists.Count > 0)
            {
                alarmDescriptions.Add(new AlarmDescription
                {
                    AlarmType = AlarmType.Face, Watchlists = faceWatchlists.ToArray()
                });
            }

            if (peopleWatchlists.Count > 0)
            {
                alarmDescriptions.Add(new AlarmDescription
                {
                    AlarmType = AlarmType.People, Watchlists = peopleWatchlists.ToArray()
                });
            }

            if (vehicleWatchlists.Count > 0)
            {
                alarmDescriptions.Add(new AlarmDescription
                {
                    AlarmType = AlarmType.Vehicle, Watchlists = vehicleWatchlists.ToArray()
                });
            }

            // Lists from the LPR request are published as AdvancedLpr, the type that
            // IsAlarmMatchToEvent ties to the registered and unregistered plate names; plain Lpr
            // is added below without watchlists.
            if (lprWatchlists.Count > 0)
            {
                alarmDescriptions.Add(new AlarmDescription
                {
                    AlarmType = AlarmType.AdvancedLpr, Watchlists = lprWatchlists.ToArray()
                });
            }

            if (ocrWatchlists.Count > 0)
            {
                alarmDescriptions.Add(new AlarmDescription
                {
                    AlarmType = AlarmType.Ocr, Watchlists = ocrWatchlists.ToArray()
                });
            }

            if (containerWatchlists.Count > 0)
            {
                alarmDescriptions.Add(new AlarmDescription
                {
                    AlarmType = AlarmType.Container, Watchlists = containerWatchlists.ToArray()
                });
            }

            // These six types are added unconditionally, after any types that carry watchlists,
            // and they carry null Watchlists.
            alarmDescriptions.Add(new AlarmDescription
            {
                AlarmType = AlarmType.Lpr, Watchlists = null
            });

            alarmDescriptions.Add(new AlarmDescription
            {
                AlarmType = AlarmType.UnregisteredOcr, Watchlists = null
            });

            alarmDescriptions.Add(new AlarmDescription
            {
                AlarmType = AlarmType.UnregisteredContainer, Watchlists = null
            });

            alarmDescriptions.Add(new AlarmDescription
            {
                AlarmType = AlarmType.I_PROServerSystemError, Watchlists = null
            });

            alarmDescriptions.Add(new AlarmDescription
            {
                AlarmType = AlarmType.AIServerReachMaxDiskSpace, Watchlists = null
            });

            alarmDescriptions.Add(new AlarmDescription
            {
                AlarmType = AlarmType.AIServerExceedReceivingDataLimit, Watchlists = null
            });

            #endregion
            #region Channel list

            // Channels are collected only when a channel map is configured. A List keeps
            // duplicates, so a channel mapped from two reported cameras appears twice.
            var channelsList = new List<int>();
            if (config.Channels != null)
            {
                var response = await GetCamerasInfoAsync(connectionInfo, cancellationToken);
                if (response?.ResultBody != null)
                {
                    foreach (var cst in response?.ResultBody.SystemTypeLists)
                    {
                        foreach (var csl in cst.SrvIdList)
                        {
                            foreach (var ci in csl.Cameras)
                            {
                                if (config.Channels.TryGetValue(ci.CameraId, out var channelId))
                                    channelsList.Add(channelId);
                            }
                        }
                    }
                }
            }

            #endregion

            ServiceDescriptionResponse sdr = new ServiceDescriptionResponse
            {
                AlarmDescriptions = alarmDescriptions,
                Channels = channelsList.ToArray()
            };

            return sdr;
        }

        /// <summary>
        /// Flattens all six watchlist categories into one map from watchlist ID to display name.
        /// Face names are built exactly as in GetServiceDescriptionResponse, so events and the
        /// description show the same text. A failed category is skipped, and the other categories
        /// are still added.
        /// </summary>
        private static async System.Threading.Tasks.Task<Dictionary<string, string>> GetWatchlistsNames(ActiveGuardServiceConfig config,
            Connection connectionInfo, CancellationToken cancellationToken)
        {
            #region Watchlists

            Dictionary<string, string> watchlistsNames = new Dictionary<string, string>();

            var faceResponse = await GetFaceWatchlistAsync(connectionInfo, cancellationToken);
            if (faceResponse?.ResultBody != null)
            {
                // The counter restarts at 1 on each rebuild, so for the same response order
                // nameless entries get the same "UnknownN" names as in the service description.
                int emptyIndex = 1;
                foreach (var element in faceResponse.ResultBody.MatchingLists)
                {
                    string name = ((element.FirstName ?? "") + " " + (element.LastName ?? "")).Trim();
                    if (string.IsNullOrEmpty(name))
                        name = $"Unknown{emptyIndex++}";

                    // Dictionary.Add throws ArgumentException on a repeated key, so watchlist IDs
                    // must be unique within and across all six categories for the rebuild to
                    // finish.
                    watchlistsNames.Add(element.WatchlistID, name);
                }
            }

            var peopleResponse = await GetPeopleWatchlistAsync(connectionInfo, cancellationToken);
            if (peopleResponse?.ResultBody != null)
            {
                foreach (var element in peopleResponse.ResultBody.MatchingLists)
                {
                    watchlistsNames.Add(element.WatchlistID, element.WatchlistName);
                }
            }

            var vehicleResponse = await GetVehicleWatchlistAsync(connectionInfo, cancellationToken);
            if (vehicleResponse?.ResultBody != null)
            {
                foreach (var element in vehicleResponse.ResultBody.MatchingLists)
                {
                    watchlistsNames.Add(element.WatchlistID, element.WatchlistName);
                }
            }

            var lprResponse = await GetLprWatchlistAsync(connectionInfo, cancellationToken);
            if (lprResponse?.ResultBody != null)
            {
                foreach (var element in lprResponse.ResultBody.MatchingLists)
                {
                    watchlistsNames.Add(element.WatchlistID, element.WatchlistName);
                }
            }

            var ocrResponse = await GetOcrWatchlistAsync(connectionInfo, cancellationToken);
            if (ocrResponse?.ResultBody != null)
            {
                foreach (var element in ocrResponse.ResultBody.MatchingLists)
                {
                    watchlistsNames.Add(element.WatchlistID, element.WatchlistName);
                }
            }

            var containerResponse = await GetContainerWatchlistAsync(connectionInfo, cancellationToken);
            if (containerResponse?.ResultBody != null)
            {
                foreach (var element in containerResponse.ResultBody.MatchingLists)
                {
                    watchlistsNames.Add(element.WatchlistID, element.WatchlistName);
                }
            }

            #endregion

            return watchlistsNames;
        }

        #endregion

        /// <summary>
        /// Serializes the object to JSON and, by default, compresses it with the shared helper;
        /// IsCompressed tells the receiver which form Data holds. Both callers in ExecuteRequest
        /// use the default, so their responses go out compressed.
        /// </summary>
        private static TextResponse GetTextResponse(object o, bool compress = true)
        {
            string json = Serializer.Serialize(o);

            if (compress)
            {
                string compressedData = Managed.Common.Serialization.Helpers.Compress(json);

                return new TextResponse
                {
                    Data = compressedData,
                    IsCompressed = true
                };
            }

            return new TextResponse
            {
                Data = json,
                IsCompressed = false
            };
        }

        /// <summary>
        /// Entries ("cam1", 3) and ("cam2", 5) give "{cam1, 3}; {cam2, 5}"; in the interpolated
        /// string the doubled braces produce literal braces. An empty map gives "", and entries
        /// appear in the dictionary's enumeration order.
        /// </summary>
        private static string ConvertChannelsMapToString(Dictionary<string, int> channelsMap)
        {
            string sm = "";
            foreach (var d in channelsMap)
            {
                if (sm.Length > 0)
                    sm += "; ";
                sm += $"{{{d.Key}, {d.Value}}}";
            }

            return sm;
        }

        /// <summary>
        /// [3, 5] gives "3, 5", which callers wrap in braces for the log; an empty list gives "".
        /// </summary>
        private static string ConvertTargetsToString(List<int> targets)
        {
            string st = "";
            foreach (var t in targets)
            {
                if (st.Length > 0)
                    st += ", ";
                st += $"{t}";
            }

            return st;
        }

        #endregion

        /// <summary>
        /// May be null, since every call goes through ?.; without a handler the service still runs
        /// but reports nothing.
        /// </summary>
        private readonly IActiveGuardServiceHandler _handler;
        /// <summary>
        /// The constructor's configuration; afterwards only its Id is used, both as the log key and
        /// as the Id that UpdateConfiguration requires to stay the same.
        /// </summary>
        private readonly ActiveGuardServiceConfig _initConfig;
        private readonly Guid _instanceId;
        /// <summary>
        /// One token serves both background loops and the request tasks started with Task.Run;
        /// Dispose cancels it.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// Latest configuration passed to UpdateConfiguration, null until its first call; the loops
        /// and request handling copy it under _syncRoot.
        /// </summary>
        private ActiveGuardServiceConfig _config;
        /// <summary>
        /// Parsed form of the configuration's Json. UpdateConfiguration takes a null value here as
        /// the sign of its first call and then starts the status loop.
        /// </summary>
        private ServiceConfiguration _serviceConfiguration;
        private Thread _externalDataParseThread;
        /// <summary>
        /// Manual reset, so once set it stays set until StartExternalDataParseThread resets it, and
        /// the thread sees termination however late it checks.
        /// </summary>
        private readonly ManualResetEvent _externalDataParseThreadTerminationEvent = new ManualResetEvent(false);
        /// <summary>
        /// Auto reset: the WaitAny wake that observes it also resets it, and several sets before
        /// that wake count as one.
        /// </summary>
        private readonly AutoResetEvent _externalDataNewItemEvent = new AutoResetEvent(false);
        /// <summary>
        /// Guarded by its ICollection.SyncRoot rather than _syncRoot, so enqueuing never waits on
        /// the configuration lock.
        /// </summary>
        private readonly Queue<string> _externalDataQueue = new Queue<string>();
        /// <summary>
        /// Guards _config, _serviceConfiguration, _statusError, _alarmError,
        /// _isConnectedToActiveGuard and _watchlistsNames; each lock block here only copies or
        /// assigns fields, and handler calls are made outside it.
        /// </summary>
        private readonly object _syncRoot = new object();
        /// <summary>
        /// Null until the first UpdateConfiguration seeds it from the configured Targets, which
        /// also starts the target polling loop.
        /// </summary>
        private HashSet<int> _targets;
        /// <summary>
        /// Last connection state announced to the handler; since UpdateConnectedStatus changes it
        /// only on a transition, OnConnected and OnDisconnected alternate.
        /// </summary>
        private bool _isConnectedToActiveGuard = false;
        /// <summary>
        /// Last alarm parse error; each report lists the status error first and this second, so
        /// neither source hides the other.
        /// </summary>
        private ServiceError _alarmError;
        /// <summary>
        /// Last status-check error; null means the most recent check succeeded.
        /// </summary>
        private ServiceError _statusError;
        /// <summary>
        /// Null until the polling loop's first pass finishes, which makes ParseExternalData label
        /// any watchlist "Unknown" until then.
        /// </summary>
        private Dictionary<string, string> _watchlistsNames;

        /// <summary>
        /// Requires a non-null config; the handler may be null. Sets up logging keyed by config Id,
        /// logs process details and, at trace level, the full configuration, flushes the log and
        /// starts the parse thread. Network work waits for UpdateConfiguration, so alarms received
        /// before it are parsed with a null configuration and dropped.
        /// </summary>
        public ActiveGuardService(ActiveGuardServiceConfig config, IActiveGuardServiceHandler handler)
        {
            _instanceId = Guid.NewGuid();

            _initConfig = config ?? throw new ArgumentNullException(nameof(config));
            _handler = handler;

            using (Logger.PushScopeProperties(GetLogScope()))
            {
                Logging.StartLog(_initConfig.Id);

                Logger.Info($"ProcessId:{System.Diagnostics.Process.GetCurrentProcess().Id}");

                if (!Environment.Is64BitProcess)
                {
                    Logger.Info("x86");
                }

                Logger.Debug($"Instance: {_instanceId}");

                Logger.Trace(Serializer.Serialize(config, Newtonsoft.Json.Formatting.Indented));
                
                NLog.LogManager.Flush();
            }

            StartExternalDataParseThread();
        }

        /// <summary>
        /// Applies a configuration and has to run before the service does any network work. It
        /// rejects a changed Id, stores the config, parses its Json into a ServiceConfiguration and
        /// logs the connection details. The first call starts the status loop; each call then
        /// checks the server synchronously, reports the result, stores it and updates the connected
        /// state. The first call also seeds the targets and starts the polling loop.
        /// </summary>
        public void UpdateConfiguration(ActiveGuardServiceConfig configuration)
        {
            using (Logger.PushScopeProperties(GetLogScope()))
                {
                if (configuration != null && _initConfig.Id != configuration.Id)
                    throw new InvalidOperationException("Id change is not allowed");

                lock (_syncRoot)
                {
                    _config = configuration;
                }

                // Json that does not deserialize throws InvalidDataException to the caller before
                // any loop is started or any check is made.
                if (!Serializer.TryDeserialize<ServiceConfiguration>(configuration.Json, out var serviceConfiguration))
                    throw new InvalidDataException("Wrong ActiveGuard configuration JSON.");

                // This URL string only feeds the log line; the request methods build their own
                // URIs from the same Host, Port and IsHttps with UriBuilder.
                string url = serviceConfiguration.Connection.IsHttps
                    ? $"https://{serviceConfiguration.Connection.Host}:{serviceConfiguration.Connection.Port}"
                    : $"http://{serviceConfiguration.Connection.Host}:{serviceConfiguration.Connection.Port}";

                Logger.Info("ActiveGuard server connection: host = " + url + ", user = " + serviceConfiguration.Connection.Username);
                Logger.Info("Channels: " + ConvertChannelsMapToString(configuration.Channels));
                Logger.Info("Targets: {" + ConvertTargetsToString(configuration.Targets) + "}");


                bool isPollingThreadStartRequired = false;
                
                lock (_syncRoot)
                {
                    // A null stored configuration marks the first call. Later calls only replace
                    // the value, and the running loops pick up the new connection on their next
                    // pass.
                    if (_serviceConfiguration == null)
                        isPollingThreadStartRequired = true;
                    _serviceConfiguration = serviceConfiguration;
                }

                if (isPollingThreadStartRequired)
                {
                    // Task.Run starts the async void loop on a pool thread and returns at once;
                    // the loop runs until the token is canceled or an exception stops it.
                    System.Threading.Tasks.Task.Run(() => UpdateStatusAsync(_cancellationTokenSource.Token));
                }

                // Task.Run plus .Result blocks the caller until the check finishes, with the async
                // work on a pool thread rather than the caller's context. Unlike the loop, which
                // reports only changes, this path passes an error to OnError and logs it on every
                // call.
                var statusError = System.Threading.Tasks.Task.Run(
                    () => GetActiveGuardStatusAsync(
                        serviceConfiguration.Connection,
                        _cancellationTokenSource.Token)).Result;

                List<ServiceError> statusErrorList = new List<ServiceError>();
                if (statusError != null)
                {
                    _handler?.OnError(statusError);
                    statusErrorList.Add(statusError);
                    Logger.Error(() => "ActiveGuard server connection error: \"" + statusError.ErrorText + "\"");
                }

                // An empty list here becomes the OK entry. This report carries only the status
                // error, not the last alarm error.
                UpdateServiceStatus(statusErrorList);

                lock (_syncRoot)
                {
                    _statusError = statusError;
                }

                UpdateConnectedStatus();

                // Seeded from the configured Targets on the first call only; later configurations
                // leave it alone, and only the polling loop's diff changes it after that.
                if (_targets == null)
                {
                    _targets = new HashSet<int>(_config.Targets) ?? new HashSet<int>();

                    // Polling targets from service
                    System.Threading.Tasks.Task.Run(() => PollTargetsFromServiceAsync(_cancellationTokenSource.Token));
                }
            }
        }

        /// <summary>
        /// Turns the stored status error into connect and disconnect notifications, but only on
        /// transitions. An error while connected clears the flag and calls OnDisconnected with the
        /// error. No error while disconnected sets the flag and calls OnConnected. The other two
        /// combinations do nothing, so a first successful check announces a connection, while a
        /// first failed check announces nothing.
        /// </summary>
        private void UpdateConnectedStatus()
        {
            bool connected;

            ServiceError ss;
            lock (_syncRoot)
            {
                ss = _statusError;
                connected = _isConnectedToActiveGuard;
            }

            if (ss != null && connected)
            {
                lock (_syncRoot)
                {
                    _isConnectedToActiveGuard = false;
                }
                _handler?.OnDisconnected(ss);
                Logger.Info(() => "ActiveGuard server disconnected");
            }
            else if (ss == null && !connected)
            {
                lock (_syncRoot)
                {
                    _isConnectedToActiveGuard = true;
                }

                _handler?.OnConnected();
                Logger.Info(() => "ActiveGuard server connected");
            }
        }

        /// <summary>
        /// Producer side of the alarm queue, called for each pushed payload. Only content types
        /// containing "application/xml" are queued, case-sensitively, so "application/xml;
        /// charset=utf-8" passes and "text/xml" is dropped without notice. The payload is enqueued
        /// under the queue's own lock, then the new-item event wakes the parse thread; nothing is
        /// parsed on the caller's thread.
        /// </summary>
        public void OnExternalDataReceived(string contentType, string content)
        {
            using (Logger.PushScopeProperties(GetLogScope()))
                {
                Logger.Trace("");

                if (!contentType.Contains("application/xml"))
                    return;

                lock (((System.Collections.ICollection)_externalDataQueue).SyncRoot)
                {
                    _externalDataQueue.Enqueue(content);
                }

                _externalDataNewItemEvent.Set();
            }
        }

        /// <summary>
        /// Deserializes a Request and switches on its runtime type: a log request is answered from
        /// the log store, a service-description request queries the server and blocks until done,
        /// and anything else throws. Every exception is logged and rethrown; failures from waiting
        /// on .Result arrive wrapped in AggregateException.
        /// </summary>
        public TextResponse ExecuteRequest(string requestText)
        {
            using (Logger.PushScopeProperties(GetLogScope()))
            {
                Logger.Trace("");

                try
                {
                    var request = Serializer.Deserialize<Request>(requestText);
                    Logger.Trace(() => $"Request: {request.GetType().Name}");

                    switch (request)
                    {
                        case LogRequest logRequest:
                            {
                                LogResponse response = GetLogResponse(logRequest);
                                return GetTextResponse(response);
                            }
                        case ServiceDescriptionRequest serviceDescriptionRequest:
                            {
                                Connection connectionInfo = null;
                                ActiveGuardServiceConfig config;

                                // Connection and config are copied in one lock block, so the
                                // description uses a matching pair even if UpdateConfiguration
                                // runs meanwhile.
                                lock (_syncRoot)
                                {
                                    connectionInfo = _serviceConfiguration?.Connection;
                                    config = _config;
                                }

                                var response = System.Threading.Tasks.Task.Run(
                                        () => GetServiceDescriptionResponse(config, connectionInfo, serviceDescriptionRequest, _cancellationTokenSource.Token))
                                        .Result;
                                
                                return GetTextResponse(response);
                            }
                        default:
                            {
                                throw new InvalidOperationException("Unsupported request");
                            }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Trace(ex);
                    Logger.Warn(() => ex.Message ?? "");
                    throw;
                }
            }
        }

        /// <summary>
        /// Delegates to Dispose, so the same shutdown order applies.
        /// </summary>
        public void Terminate()
        {
            Dispose();
        }

        /// <summary>
        /// Shutdown order matters. Canceling first stops both loops and any pending server call;
        /// the parse thread is then signaled and joined, and the instance's log is released last.
        /// RemoveLogAsync gets a 60-second limit and is not awaited, so Dispose does not wait for
        /// it. Synchronous exceptions from the call are logged and rethrown, while the finally
        /// block still writes the last debug line and flushes.
        /// </summary>
        public void Dispose()
        {
            _cancellationTokenSource.Cancel();
            _cancellationTokenSource.Dispose();

            StopExternalDataParseThread();
            _externalDataParseThreadTerminationEvent.Dispose();

            using (Logger.PushScopeProperties(GetLogScope()))
                {
                using (Logger.DebugDuration())
                {
                    Logger.Trace($"Instance: {_instanceId}");
                    try
                    {
                        Logging.RemoveLogAsync(_initConfig.Id, TimeSpan.FromSeconds(60));
                    }
                    catch (Exception ex)
                    {
                        Logger.Trace(ex);
                        Logger.Warn(() => ex.Message ?? "");
                        throw;
                    }
                    finally
                    {
                        Logger.Debug($"Disposed Instance: {_instanceId}");
                        NLog.LogManager.Flush();
                    }
                }
            }
        }

        /// <summary>
        /// Scope properties attached to every log line written inside the using blocks, so
        /// ResourceId tells apart lines from several instances; the empty dictionary applies only
        /// while _initConfig is null.
        /// </summary>
        private Dictionary<string, object> GetLogScope()
        {
            return _initConfig == null ? 
                new Dictionary<string, object>() : 
                new Dictionary<string, object>()
            {
                {
                    "ResourceId", _initConfig.Id
                }
            };
        }

        /// <summary>
        /// Every status report passes through here. An empty list gets one ServiceError with
        /// OkErrorCode, so the handler receives either real errors or a single OK entry. The
        /// caller's list is changed in place before OnStatus is called.
        /// </summary>
        private void UpdateServiceStatus(List<ServiceError> statusErrorList)
        {
            if (statusErrorList.Count == 0)
                statusErrorList.Add(new ServiceError { ErrorCode = OkErrorCode });

            _handler?.OnStatus(statusErrorList);
        }
    }
}
