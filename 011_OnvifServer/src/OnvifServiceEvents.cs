/*
 * Tracks the latest motion report for each configured video source and turns those reports into
 * event notification messages, beside answers for capability, event property and pull-point
 * subscription requests. UpdateConfiguration decides which video source tokens are tracked,
 * seeding new ones with null and dropping any the new profile map lacks, while UpdateMotionData
 * stores incoming reports under a token built from channel and stream. GetNotificationMessages
 * takes a snapshot of that map and, when asked, fills empty slots with a no-motion report. The map
 * and the current stream collection are shared by these three methods and are only touched under
 * _sync.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml.Schema;
using System.Xml.Serialization;
using NLog;
using OnvifServer.Events;

namespace OnvifServer
{
    internal class OnvifServiceEvents : EventPortType
    {
        /// <summary>
        /// Guards _motionDataMap and _streamCollection together, so a reader never pairs the map of
        /// one configuration with the collection of another.
        /// </summary>
        private readonly object _sync = new object();

        /// <summary>
        /// Starts as an empty collection, then is replaced, possibly by null, on each
        /// UpdateConfiguration; readers reach it only through null-conditional checks.
        /// </summary>
        private StreamCollection _streamCollection = new StreamCollection();

        /// <summary>
        /// Keyed by video source token; a null value marks a configured source whose first motion
        /// report hasn't arrived yet.
        /// </summary>
        private readonly Dictionary<string, MotionData> _motionDataMap = new Dictionary<string, MotionData>();

        public void UpdateConfiguration(Config config)
        {
            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            StreamCollection streamCollection = config.LiveStreams;
            lock (_sync)
            {
                _streamCollection = streamCollection;
                Dictionary<string, MediaStream> streams = streamCollection?.Streams;
                if (streams == null)
                {
                    // Without a stream dictionary no source can be tracked, so all keys and stored
                    // reports are dropped, while the collection itself has already been replaced
                    // above.
                    _motionDataMap.Clear();
                    return;
                }

                foreach (KeyValuePair<string, MediaStream> entry in streams)
                {
                    MediaStream stream = entry.Value;
                    if (stream != null)
                    {
                        string videoSourceToken = stream.VideoSourceToken;
                        // Keys already present keep their stored report, so a source found in both
                        // the old and new config keeps its last motion state; null streams and
                        // empty tokens are skipped.
                        if (!string.IsNullOrEmpty(videoSourceToken) && !_motionDataMap.ContainsKey(videoSourceToken))
                        {
                            _motionDataMap.Add(videoSourceToken, null);
                        }
                    }
                }

                // Pruning goes by the video-source-to-profile map rather than by the tokens just
                // added, and keys are copied to a list first because a Dictionary can't change
                // while its keys are enumerated. For example, map keys {A, B} and a profile map
                // {B, C} remove A and keep B.
                foreach (string staleToken in _motionDataMap.Keys.Where((string key) => !streamCollection.TokenMapVideoSourceToProfile.ContainsKey(key)).ToList())
                {
                    _motionDataMap.Remove(staleToken);
                }
            }
        }

        public bool UpdateMotionData(MotionData newMotionData)
        {
            if (newMotionData == null)
            {
                return false;
            }

            string videoSourceToken = TokenGenerator.GenerateVideoSourceToken(newMotionData.ChannelId, newMotionData.Stream);
            if (string.IsNullOrEmpty(videoSourceToken))
            {
                // An empty generated token returns false and leaves the map untouched.
                return false;
            }

            lock (_sync)
            {
                bool changed = false;
                if (!_motionDataMap.TryGetValue(videoSourceToken, out var storedMotionData))
                {
                    // A token not yet in the map is added and counted as a change even if the
                    // current configuration doesn't list it; the next UpdateConfiguration removes
                    // it if the profile map lacks it.
                    _motionDataMap.Add(videoSourceToken, newMotionData);
                    return true;
                }

                // The timestamp and the motion grid are compared too, so a report differing only in
                // time still counts as a change.
                if (!OnvifHelper.MotionDataEqual(storedMotionData, newMotionData, compareTimestamp: true, compareMotionGrid: true))
                {
                    changed = true;
                }

                // The new report replaces the stored one either way; the return value only says
                // whether the two differed.
                _motionDataMap[videoSourceToken] = newMotionData;
                return changed;
            }
        }

        public List<NotificationMessage> GetNotificationMessages(bool allowEmpty)
        {
            KeyValuePair<string, MotionData>[] entries;
            StreamCollection streamCollection;
            lock (_sync)
            {
                // Copying the entries and the collection reference under the lock lets messages be
                // built without holding it, while keeping the two consistent with each other.
                entries = ((_motionDataMap.Count != 0) ? _motionDataMap.ToArray() : Array.Empty<KeyValuePair<string, MotionData>>());
                streamCollection = _streamCollection;
            }

            List<NotificationMessage> messages = new List<NotificationMessage>();
            if (entries.Length == 0)
            {
                return messages;
            }

            // Taken once, so every report filled in during one call shares the same OLE Automation
            // timestamp, a day count stored as a double.
            double now = DateTime.UtcNow.ToOADate();
            for (int i = 0; i < entries.Length; i++)
            {
                KeyValuePair<string, MotionData> entry = entries[i];
                string key = entry.Key;
                MotionData motionData = entry.Value;
                // A null slot is only filled when allowEmpty is set and the chain token to profile
                // token to stream resolves; for example token VS1 mapped to profile P1 whose
                // stream has ChannelId 2 yields a report for channel 2 with MotionPresent false.
                // If any link is missing, motionData stays null.
                if (motionData == null && allowEmpty && streamCollection?.TokenMapVideoSourceToProfile != null 
                    && streamCollection.TokenMapVideoSourceToProfile.TryGetValue(key, out var profileToken) 
                    && profileToken != null && streamCollection.Streams != null 
                    && streamCollection.Streams.TryGetValue(profileToken, out var stream) && stream != null)
                {
                    motionData = new MotionData
                    {
                        ChannelId = stream.ChannelId,
                        Stream = stream.StreamType,
                        MotionPresent = false,
                        Timestamp = now
                    };
                }

                // Each snapshot entry yields one message, so the list has as many items as the map
                // had keys.
                messages.Add(NotificationMessage.Create(motionData));
            }

            return messages;
        }

        public static Capabilities GetCapabilities()
        {
            // MaxPullPoints is the only value whose Specified flag is true; with XmlSerializer a
            // false XSpecified property leaves X out of the serialized output.
            return new Capabilities
            {
                WSSubscriptionPolicySupport = false,
                WSSubscriptionPolicySupportSpecified = false,
                WSPausableSubscriptionManagerInterfaceSupport = false,
                WSPausableSubscriptionManagerInterfaceSupportSpecified = false,
                MaxNotificationProducers = 0,
                MaxNotificationProducersSpecified = false,
                MaxPullPoints = 10,
                MaxPullPointsSpecified = true,
                PersistentNotificationStorage = false,
                PersistentNotificationStorageSpecified = false,
                EventBrokerProtocols = string.Empty,
                MaxEventBrokers = 0,
                MaxEventBrokersSpecified = false,
                MetadataOverMQTT = false,
                MetadataOverMQTTSpecified = false
            };
        }

        public GetEventPropertiesResponse GetEventProperties(GetEventPropertiesRequest request)
        {
            // The response is the same on every call and ignores the request; a TopicSet whose Any
            // is null advertises no topic elements.
            bool fixedTopicSet = false;
            string[] topicNamespaceLocation = new string[1] { "http://www.onvif.org/onvif/ver10/topics/topicns.xml" };
            string[] topicExpressionDialect = new string[2] { "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet", "http://docs.oasis-open.org/wsn/t-1/TopicExpression/Concrete" };
            string[] messageContentFilterDialect = new string[1] { "http://www.onvif.org/ver10/tev/messageContentFilter/ItemFilter" };
            string[] messageContentSchemaLocation = new string[1] { "http://www.onvif.org/onvif/ver10/schema/onvif.xsd" };
            string[] producerPropertiesFilterDialect = null;
            TopicSetType topicSet = new TopicSetType
            {
                Any = null
            };

            GetEventPropertiesResponse getEventPropertiesResponse = new GetEventPropertiesResponse();
            getEventPropertiesResponse.TopicNamespaceLocation = topicNamespaceLocation;
            getEventPropertiesResponse.FixedTopicSet = fixedTopicSet;
            getEventPropertiesResponse.TopicSet = topicSet;
            getEventPropertiesResponse.TopicExpressionDialect = topicExpressionDialect;
            getEventPropertiesResponse.ProducerPropertiesFilterDialect = producerPropertiesFilterDialect;
            getEventPropertiesResponse.MessageContentFilterDialect = messageContentFilterDialect;
            getEventPropertiesResponse.MessageContentSchemaLocation = messageContentSchemaLocation;
            return getEventPropertiesResponse;
        }

        [return: MessageParameter(Name = "Capabilities")]
        public Capabilities GetServiceCapabilities()
        {
            throw new NotImplementedException();
        }

        [return: MessageParameter(Name = "Capabilities")]
        public Task<Capabilities> GetServiceCapabilitiesAsync()
        {
            throw new NotImplementedException();
        }

        public CreatePullPointSubscriptionResponse CreatePullPointSubscription(CreatePullPointSubscriptionRequest request)
        {
            // CurrentTime is also the base that a relative termination duration is added to below.
            CreatePullPointSubscriptionResponse createPullPointSubscriptionResponse = new CreatePullPointSubscriptionResponse
            {
                CurrentTime = DateTime.UtcNow
            };
            // Without an InitialTerminationTime the response's TerminationTime keeps its default.
            if (request != null && request.InitialTerminationTime != null)
            {
                long milliseconds = 0L;
                // The value is tried first as a duration in milliseconds added to CurrentTime, so
                // a value the parser reads as 60000 ms ends 60 seconds after CurrentTime; only if
                // that fails is it read as an absolute time.
                if (!SoapHelper.DurationParser.TryParse(request.InitialTerminationTime, out milliseconds))
                {
                    DateTime terminationTime = DateTime.MinValue;
                    // AssumeUniversal treats a time with no offset as UTC and AdjustToUniversal
                    // converts one that has an offset, so the parsed TerminationTime is in UTC
                    // either way.
                    if (!DateTime.TryParse(request.InitialTerminationTime, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out terminationTime))
                    {
                        // Reached when the text is neither a duration nor a date-time; the fault
                        // name and the quoted input go to ThrowGenericError.
                        OnvifHelper.ThrowGenericError("UnacceptableInitialTerminationTimeFaultMessage", $"Unacceptable Initial Termination Time \"{request.InitialTerminationTime}\"");
                    }

                    createPullPointSubscriptionResponse.TerminationTime = terminationTime;
                }
                else
                {
                    createPullPointSubscriptionResponse.TerminationTime = createPullPointSubscriptionResponse.CurrentTime.AddMilliseconds(milliseconds);
                }
            }

            createPullPointSubscriptionResponse.SubscriptionReference = new EndpointReferenceType();
            return createPullPointSubscriptionResponse;
        }

        public Task<CreatePullPointSubscriptionResponse> CreatePullPointSubscriptionAsync(CreatePullPointSubscriptionRequest request)
        {
            throw new NotImplementedException();
        }

        public Task<GetEventPropertiesResponse> GetEventPropertiesAsync(GetEventPropertiesRequest request)
        {
            throw new NotImplementedException();
        }

        public void AddEventBroker(EventBrokerConfig EventBroker)
        {
            throw new NotImplementedException();
        }

        public Task AddEventBrokerAsync(EventBrokerConfig EventBroker)
        {
            throw new NotImplementedException();
        }

        public DeleteEventBrokerResponse DeleteEventBroker(DeleteEventBrokerRequest request)
        {
            throw new NotImplementedException();
        }

        public Task<DeleteEventBrokerResponse> DeleteEventBrokerAsync(DeleteEventBrokerRequest request)
        {
            throw new NotImplementedException();
        }

        [return: MessageParameter(Name = "EventBroker")]
        public GetEventBrokersResponse GetEventBrokers(GetEventBrokersRequest request)
        {
            throw new NotImplementedException();
        }

        public Task<GetEventBrokersResponse> GetEventBrokersAsync(GetEventBrokersRequest request)
        {
            throw new NotImplementedException();
        }
    }
}
