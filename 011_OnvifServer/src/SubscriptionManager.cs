/*
 * Tracks event subscriptions and queues notification messages for each of them. Subscribe issues
 * sequential numeric ids. UpdateMotionData snapshots the subscriptions, drops expired ones and
 * turns the motion data into a message for each remaining one. Each subscription's own
 * NotificationMessageStateManager classifies a message before it is queued per channel, and an
 * AutoResetEvent wakes a reader that collects the queue with TakeNotificationMessage. Shared state
 * is guarded by locking on the owning instance.
 */
namespace OnvifServer
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Linq;

    internal class SubscriptionManager
    {
        #region Inner classes

        /// <summary>
        /// Event subscription
        /// </summary>
        public class EventSubscription
        {
            #region Properties

            protected string _subscriptionId;

            /// <summary>
            /// Subscription id
            /// </summary>
            public string Id
            {
                // Every accessor locks on the subscription itself, the same monitor that guards
                // the queue and the state manager.
                get { lock (this) { return _subscriptionId; } }
            }

            protected DateTime? _terminationUtcTime;

            /// <summary>
            /// UTC DateTime indicating subscription expiration, DateTime.MinValue if the subscription don't have termination time.
            /// </summary>
            public DateTime TerminationUtcTime
            {
                // A null termination time reads as DateTime.MinValue.
                get { lock (this) { return _terminationUtcTime.GetValueOrDefault(DateTime.MinValue); } }
                set { lock (this) { _terminationUtcTime = value; } }
            }

            /// <summary>
            /// Indicating subscription expiration
            /// </summary>
            public bool Expired
            {
                get
                {
                    var now = DateTime.UtcNow;
                    lock (this)
                    {
                        // No termination time means never expired. The comparison is inclusive, so
                        // a termination time equal to now counts as expired.
                        return _terminationUtcTime.HasValue && _terminationUtcTime.Value <= now;
                    }
                }
            }

            /// <summary>
            /// Queued messages per channel id, in arrival order; TakeNotificationMessage empties
            /// it.
            /// </summary>
            protected Dictionary<int, List<NotificationMessage>> _notificationMessageMap = new Dictionary<int, List<NotificationMessage>>();

            /// <summary>
            /// Auto-reset: each Set wakes one waiter and then resets, and several Sets before a
            /// wait collapse into one signal.
            /// </summary>
            protected readonly AutoResetEvent _dataReady = new AutoResetEvent(false);

            /// <summary>
            /// Event signaled after data has been added.
            /// </summary>
            public WaitHandle DataReadyEvent
            {
                get { lock (this) { return _dataReady; } }
            }

            protected readonly NotificationMessageStateManager _notificationMessageStateManager;

            #endregion

            ////////////////////////////////////////////////////////////////////////////

            #region Constructors

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="subscriptionId">Unique ID of for this subscription. The id will be included in the notification reference and the ReceiverService should pass back the id on each data request.</param>
            /// <param name="terminationUtcTime">UTC DateTime indicating subscription expiration, null if the subscription don't have termination time.</param>
            public EventSubscription(string subscriptionId, DateTime? terminationUtcTime)
            {
                lock (this)
                {
                    _subscriptionId = subscriptionId;
                    _terminationUtcTime = terminationUtcTime;
                    // Each subscription has its own state manager, so message state is tracked per
                    // subscriber.
                    _notificationMessageStateManager = new NotificationMessageStateManager(subscriptionId);
                }
            }

            #endregion

            #region Methods

            /// <summary>
            /// Terminate the subscription.
            /// </summary>
            public void Terminate()
            {
                
            }

            /// <summary>
            /// Creates a notification message from <paramref name="motionData"/> and adds it to the subscription.
            /// </summary>
            /// <param name="motionData">New motion data</param>
            /// <param name="force">Add the message even if its state is unchanged</param>
            public void UpdateMotionData(MotionData motionData, bool force)
            {
                // A null from Create is dropped. Otherwise the message is offered with notify set,
                // subject to the unchanged filter in AddNotificationMessage.
                NotificationMessage notificationMessage = NotificationMessage.Create(motionData);
                if(notificationMessage != null)
                {
                    AddNotificationMessage(notificationMessage, force, true);
                }
            }
                
            public bool AddNotificationMessage(NotificationMessage notificationMessage, bool force, bool notify)
            {
                if (notificationMessage == null)
                    return false;

                lock (this)
                {
                    // Update runs before the filter, so the state manager records the message even
                    // when it is then dropped as unchanged.
                    var state = _notificationMessageStateManager.Update(notificationMessage);

                    // Unchanged messages are queued only when force is set; returning false tells
                    // the caller nothing was queued.
                    if ((NotificationMessageStateManager.NotificationMessageState.Unchanged == state) && (!force))
                        return false;

                    switch(state)
                    {
                        case NotificationMessageStateManager.NotificationMessageState.New:
                            notificationMessage.PropertyOperation = "Initialized";
                            break;
                        case NotificationMessageStateManager.NotificationMessageState.Changed:
                            notificationMessage.PropertyOperation = "Changed";
                            break;
                        case NotificationMessageStateManager.NotificationMessageState.Unchanged:
                            // A forced unchanged message keeps a null or empty PropertyOperation;
                            // any other value is overwritten with Changed.
                            if (!string.IsNullOrEmpty(notificationMessage.PropertyOperation))
                                notificationMessage.PropertyOperation = "Changed";
                            break;
                        case NotificationMessageStateManager.NotificationMessageState.Removed:
                            notificationMessage.PropertyOperation = "Deleted";
                            break;
                    }

                    // Lists are created per channel on first use.
                    if (!_notificationMessageMap.TryGetValue(notificationMessage.ChannelId, out var notificationMessageList))
                    {
                        notificationMessageList = new List<NotificationMessage>();
                        _notificationMessageMap[notificationMessage.ChannelId] = notificationMessageList;
                    }
                    notificationMessageList.Add(notificationMessage);

                    // Passing false for notify lets a caller add several messages and signal once.
                    if (notify)
                        _dataReady.Set();
                }

                return true;
            }

            public void Notify()
            {
                lock (this)
                {
                    // Wakes a waiting reader without adding data.
                    _dataReady?.Set();
                }
            }

            /// <summary>
            /// Moves every queued message into the caller's map, appending to any list it already
            /// holds for that channel, and returns how many non-null messages were moved. With a
            /// null map, messages are only counted, null entries included, and then discarded.
            /// Example: two messages on channel 1 and one on channel 2 return 3. The queue is
            /// emptied in both cases.
            /// </summary>
            public int TakeNotificationMessage(Dictionary<int, List<NotificationMessage>> notificationMessageMap)
            {
                int count = 0;
                lock (this)
                {
                    foreach(var pair in _notificationMessageMap)
                    {
                        if (pair.Value != null)
                        {
                            if(notificationMessageMap != null)
                            {
                                List<NotificationMessage> notificationMessageList = null;

                                if(!notificationMessageMap.TryGetValue(pair.Key, out notificationMessageList))
                                {
                                    notificationMessageList = new List<NotificationMessage>();
                                    notificationMessageMap.Add(pair.Key, notificationMessageList);
                                }

                                foreach (var value in pair.Value)
                                {
                                    if (value != null)
                                    {
                                        notificationMessageList.Add(value);
                                        count++;
                                    }
                                }
                            }
                            else
                            {
                                count += pair.Value.Count;
                            }
                        }
                    }

                    _notificationMessageMap?.Clear();
                }
                return count;
            }

            /// <summary>
            /// Clears the state manager and returns the count its Clear reports. The given messages
            /// are then re-added, forced and without per-message signals, and one signal follows if
            /// anything is queued.
            /// </summary>
            public int Reinitialize(List<NotificationMessage> notificationMessageList)
            {
                int count = 0;
                lock (this)
                {
                    count = _notificationMessageStateManager.Clear();

                    if(notificationMessageList != null)
                    {
                       foreach(var notificationMessage in notificationMessageList)
                        {
                            if(notificationMessage !=  null)
                                AddNotificationMessage(notificationMessage, true, false);
                        }

                        // The check counts all queued messages, including any left from before
                        // this call.
                        if (_notificationMessageMap.Count > 0)
                            _dataReady.Set();
                    }
                }

                return count;
            }

            #endregion

        }

        #endregion

        #region Properties

        /// <summary>
        /// Guarded by lock(this), like the id counter.
        /// </summary>
        private Dictionary<string, EventSubscription> _eventSubscriptions = new Dictionary<string, EventSubscription>();

        /// <summary>
        /// Incremented under the lock, so ids run 1, 2, 3 and onward and are not reused by this
        /// instance.
        /// </summary>
        private long _eventSubscriptionCookie = 0;

        /// <summary>
        /// Manual-reset: once Terminate sets it, it stays signaled for every waiter.
        /// </summary>
        private readonly ManualResetEvent _terminationEvent = new ManualResetEvent(false);

        /// <summary>
        /// Termination event triggered by calling Terminate
        /// </summary>
        public WaitHandle TerminationEvent
        {
            get { lock (this) { return _terminationEvent; } }
        }

        #endregion

        ////////////////////////////////////////////////////////////////////////////

        #region Methods

        /// <summary>
        /// Terminate all subscriptions.
        /// </summary>
        public void Terminate()
        {
            EventSubscription[] eventSubscriptions = null;
            lock (this)
            {
                _terminationEvent?.Set();
                // The map is snapshotted and cleared under the lock, and subscriptions are
                // terminated outside it. Exceptions are swallowed so one failure does not stop the
                // rest.
                eventSubscriptions = _eventSubscriptions.Values.ToArray();
                _eventSubscriptions.Clear();
            }

            foreach (var eventSubscription in eventSubscriptions)
            {
                try
                {
                    eventSubscription?.Terminate();
                }
                catch { }
            }
        }

        public string GetSubscriptionId(string requestUrl)
        {
            // Strips the event service path prefix; null, empty or unprefixed URLs give an empty
            // string. StartsWith(string) compares using the current culture.
            if (!string.IsNullOrEmpty(requestUrl) && requestUrl.StartsWith(OnvifServiceDevice.EventServicePath))
                return requestUrl.Substring(OnvifServiceDevice.EventServicePath.Length);
            return string.Empty;
        }

        public EventSubscription Subscribe(DateTime? terminationUtcTime)
        {
            EventSubscription result = null;
            lock (this)
            {
                // Pre-increment, so the first id is "1".
                var subscriptionId = (++_eventSubscriptionCookie).ToString();
                if (_eventSubscriptions.ContainsKey(subscriptionId))
                    throw new InvalidOperationException(string.Format("Duplication of subscription with ID \"{0}\" detected", subscriptionId));

                result = new EventSubscription(subscriptionId, terminationUtcTime);
                _eventSubscriptions.Add(subscriptionId, result);
            }

            return result;
        }

        public bool Unsubscribe(string subscriptionId)
        {
            bool result = false;
            EventSubscription eventSubscription = null;
            if (!string.IsNullOrEmpty(subscriptionId))
            {
                lock (this)
                {
                    // Returns false for a null, empty or unknown id; Terminate is called after the
                    // lock is released.
                    if (_eventSubscriptions.TryGetValue(subscriptionId, out eventSubscription))
                        result = _eventSubscriptions.Remove(subscriptionId);
                }
            }

            if(eventSubscription != null)
                eventSubscription.Terminate();

            return result;
        }

        public bool Renew(string subscriptionId, DateTime terminationUtcTime)
        {
            bool result = false;
            if (!string.IsNullOrEmpty(subscriptionId))
            {
                lock (this)
                {
                    if(_eventSubscriptions.TryGetValue(subscriptionId, out EventSubscription eventSubscription))
                    {
                        // Replaces the termination time even for a subscription already past it
                        // but not yet removed; a null termination cannot be set here.
                        eventSubscription.TerminationUtcTime = terminationUtcTime;
                        result = true;
                    }
                }
            }

            return result;
        }

        public EventSubscription GetSubscription(String subscriptionId)
        {
            if (!string.IsNullOrEmpty(subscriptionId))
            {
                lock (this)
                {
                    // The lookup does not check Expired, so an expired subscription that has not
                    // been removed is still returned.
                    if (_eventSubscriptions.TryGetValue(subscriptionId, out EventSubscription eventSubscription))
                        return eventSubscription;
                }
            }
            return null;
        }

        public void UpdateMotionData(MotionData motionData)
        {
            if (motionData == null)
                return;

            EventSubscription[] eventSubscriptions = null;
            lock (this)
            {
                // Snapshot under the lock, so per-subscription work runs without holding it,
                // including Unsubscribe, which takes the lock again.
                eventSubscriptions = _eventSubscriptions.Values.ToArray();
            }

            foreach (var eventSubscription in eventSubscriptions)
            {
                if (eventSubscription != null)
                {
                    // Expired subscriptions are removed only here, when motion data arrives. The
                    // rest get the message without force, so unchanged states are filtered out.
                    if (eventSubscription.Expired)
                        Unsubscribe(eventSubscription.Id);
                    else
                        eventSubscription.UpdateMotionData(motionData, false);
                }
            }
        }

        #endregion
    }
}
