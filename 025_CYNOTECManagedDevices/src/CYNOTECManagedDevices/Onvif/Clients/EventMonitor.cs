/*
 * Keeps an ONVIF pull-point event subscription running until cancelled and raises MessageReceived
 * for each batch of notification messages. Initialize stores the service path and configs, and Run
 * then loops: each pass calls ReceiveMessages, which creates a subscription and pulls from it
 * until cancellation or an error. ReceiveMessages always attempts to unsubscribe before returning.
 * Run retries failures after a delay, which grows while no pull succeeds and is reset once one
 * does. PullMessages may lower the shared pull limit and pull timeout when the device reports its
 * maxima, and the lowered values persist for later subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Logging;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Xml;
using Wcf.MessageContracts.Onvif;
using Wcf.MessageContracts.Onvif.Ver10.Events;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    internal class EventMonitor : IClient
    {
        /// <summary>
        /// Subscription length requested from the device, sent as an XML duration (300 seconds).
        /// </summary>
        private readonly TimeSpan _subscriptionTimeOut;
        /// <summary>
        /// Guards the PullMessageLimit property.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// The volatile config fields are written by Initialize and read by Run, which may be on
        /// another thread.
        /// </summary>
        private volatile ClientConfig _clientConfig;
        private volatile NetworkConfig _networkConfig;
        /// <summary>
        /// Largest number of messages asked for per pull, 20 at first. PullMessages lowers it to
        /// the device's MaxMessageLimit when a fault reports a smaller maximum.
        /// </summary>
        private int _pullMessageLimit;
        /// <summary>
        /// Long-poll timeout sent with each pull, 20 seconds at first. PullMessages lowers it to
        /// the device's MaxTimeout when a fault reports a smaller one.
        /// </summary>
        private TimeSpan _pullTimeOut;
        private volatile string _servicePath;

        /// <summary>
        /// Minimum spacing between two pulls that return no messages, so an empty pull that returns
        /// quickly does not turn into a busy loop.
        /// </summary>
        private readonly int _minimumNoMessagePullDelayMs = 500;

        public EventMonitor()
        {
            _pullTimeOut = TimeSpan.FromSeconds(20);
            _subscriptionTimeOut = TimeSpan.FromSeconds(300);
            _pullMessageLimit = 20;
        }

        public int PullMessageLimit
        {
            get
            {
                lock (_lock)
                {
                    return _pullMessageLimit;
                }
            }
            set
            {
                lock (_lock)
                {
                    _pullMessageLimit = value;
                }
            }
        }

        public void Initialize(string servicePath, NetworkConfig networkConfig, ClientConfig clientConfig)
        {
            _servicePath = servicePath;
            _networkConfig = networkConfig;
            _clientConfig = clientConfig;
        }

        public void SetHeaders(IList<AddressHeader> addressHeaders)
        {
        }

        /// <summary>
        /// Retry delay for Run. The step function maps zero or less to 250 ms and otherwise doubles
        /// the span, so 250 ms becomes 500 ms and then 1000 ms. Doubling is clamped at
        /// TimeSpan.MaxValue ticks to avoid overflow.
        /// </summary>
        private static Delay GetDefaultDelay()
        {
            return new Delay(TimeSpan.Zero, TimeSpan.FromSeconds(20), 
            span =>
                span <= TimeSpan.Zero
                    ? TimeSpan.FromMilliseconds(250)
                    : TimeSpan.FromTicks(Math.Min(span.Ticks * 2, TimeSpan.MaxValue.Ticks))
            );
        }

        public event EventHandler<NotificationMessageEventArgs> MessageReceived;
        
        /// <summary>
        /// Blocks the calling thread until the token is cancelled, an OutOfMemoryException occurs,
        /// or the device reports the operation as not supported. Every other failure is logged and
        /// retried after the current delay.
        /// </summary>
        public void Run(CancellationToken cancellationToken)
        {
            var delay = GetDefaultDelay();

            while (!cancellationToken.IsCancellationRequested)
            {
                // Created false on each pass and passed by ref. ReceiveMessages sets it true after
                // its first successful pull, and the value survives even when ReceiveMessages
                // later throws.
                var reset = false;

                try
                {
                    Logger.Default.LogDebug("ReceiveMessages");
                    ReceiveMessages(_servicePath, _networkConfig, _clientConfig, ref reset, cancellationToken);
                    // ReceiveMessages returns normally only once cancellation is seen, so this
                    // reset mostly clears the delay before the loop condition ends the run.
                    delay.Reset();
                }
                catch (OperationCanceledException)
                {
                    break;
                }
                catch (OutOfMemoryException ex)
                {
                    Logger.Default.LogWarning(() => $"Event processing failed {ex.Message}.");
                    Logger.Default.LogDebug(ex);
                    throw;
                }
                catch (Exception ex)
                {
                    Logger.Default.LogDebug(ex);
                
                    // A not-supported fault from the device ends monitoring, because retrying the
                    // same call would fail again.
                    if (ex is OnvifFaultException fe && MessageFaultHelper.IsNotSupported(fe.Code))
                    {
                        throw;
                    }

                    //
                    // Let us reset the delay, if we have successfully 
                    // received event messages in the last pull message request.
                    //
                    if (reset)
                    {
                        delay.Reset();

                        Logger.Default.LogDebug(() => $"Event processing failed {ex.Message}.");
                        Logger.Default.LogDebug(
                            () => $"Event processing will be retried after {delay.Interval.TotalMilliseconds} ms.");
                    }
                    else
                    {
                        // No pull succeeded on this subscription, so the wait before the next
                        // attempt grows by the step from GetDefaultDelay.
                        delay.Increase();
                        
                        Logger.Default.LogWarning(() => $"Event processing failed {ex.Message}.");
                        
                        Logger.Default.LogInformation(
                            () => $"Event processing will be retried after {delay.Interval.TotalMilliseconds} ms.");
                    }
                }

                if (delay.Interval > TimeSpan.Zero)
                {
                    Logger.Default.LogTrace(() => $"Wait {delay.Interval.TotalMilliseconds} ms");

                    // Waits on the token's handle rather than sleeping, so cancellation ends the
                    // wait at once.
                    WaitHandle.WaitAny(
                        new[]
                        {
                            cancellationToken.WaitHandle
                        },
                        delay.Interval);
                }
            }
        }

        public event EventHandler Started;

        public event EventHandler Stopped;

        protected virtual void OnMessageReceived(NotificationMessageEventArgs e)
        {
            MessageReceived?.Invoke(this, e);
        }

        /// <summary>
        /// Parses an xs:duration string, for example "PT10S" gives 10 seconds.
        /// </summary>
        private TimeSpan GetDuration(string duration)
        {
            return XmlConvert.ToTimeSpan(duration);
        }

        /// <summary>
        /// Sends one PullMessages request and allows at most one retry. The retry happens only
        /// after a PullMessagesFaultResponse has made the limit or timeout smaller. For example,
        /// with a limit of 20 and a fault reporting MaxMessageLimit 10, the limit becomes 10 and
        /// the request is repeated once.
        /// </summary>
        private PullMessagesResponse PullMessages(PullPointSubscriptionServiceClient pullPointSubscriptionClient,
            OperationContext operationContext, CancellationToken cancellationToken)
        {
            var tryCount = 2;

            PullMessagesResponse pullMessageResponse;

            while (true)
            {
                tryCount--;

                try
                {
                    pullMessageResponse = pullPointSubscriptionClient.PullMessages(
                        new PullMessagesRequest(
                            XmlUtils.GetXmlDuration(_pullTimeOut),
                            _pullMessageLimit),
                        operationContext,
                        cancellationToken);
                    break;
                }
                catch (FaultException<PullMessagesFaultResponse> ex)
                {
                    var throwException = false;

                    var maxTimeout = GetDuration(ex.Detail.MaxTimeout);

                    if (_pullMessageLimit > ex.Detail.MaxMessageLimit)
                    {
                        _pullMessageLimit = ex.Detail.MaxMessageLimit;
                        throwException = true;
                    }

                    if (_pullTimeOut > maxTimeout)
                    {
                        _pullTimeOut = maxTimeout;
                        throwException = true;
                    }

                    // If neither value was above the device's maxima, repeating the request would
                    // not change anything, so the fault is passed on.
                    if (!throwException)
                    {
                        throw;
                    }
                    // tryCount started at 2 and is 0 after the second attempt, so a second fault
                    // is passed on even if it lowered a value again.
                    if (tryCount <= 0)
                    {
                        throw;
                    }
                }
            }

            return pullMessageResponse;
        }

        /// <summary>
        /// Creates a pull-point subscription on the event service, connects a client to it and
        /// pulls messages until cancellation or an error. The flag messageReceived is set after
        /// every successful pull, which tells Run whether to reset its delay.
        /// </summary>
        private void ReceiveMessages(string servicePath, NetworkConfig networkConfig, ClientConfig clientConfig,
            ref bool messageReceived, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var eventPortServiceClient = new EventPortServiceClient();
            eventPortServiceClient.Initialize(servicePath, networkConfig, clientConfig);

            // The first argument of the subscription request is null. The second is the requested
            // subscription length.
            var request = new CreatePullPointSubscriptionRequest(
                null,
                XmlUtils.GetXmlDuration(_subscriptionTimeOut));

            var subscriptionResponse = eventPortServiceClient.CreatePullPointSubscription(request, cancellationToken);

            // The termination time is converted with clientConfig.ToServerTime and then to local
            // time. It is used only in the log line below.
            var terminationTime = subscriptionResponse.TerminationTime == null
                ? (DateTime?) null
                : clientConfig.ToServerTime(subscriptionResponse.TerminationTime.Value).ToLocalTime();

            Logger.Default.LogDebug($"CreatePullPointSubscriptionRequest TerminationTime = {terminationTime}");

            var subscriptionUri = new Uri(subscriptionResponse.SubscriptionReference.Address.Value);

            var addressHeaders = new List<AddressHeader>();

            if (subscriptionResponse.SubscriptionReference.ReferenceParameters?.Any != null)
            {
                addressHeaders.AddRange(subscriptionResponse.SubscriptionReference.ReferenceParameters.Any.Select(
                            element => new CustomAddressHeader(element)));
            }

            // Only the path and query of the device's subscription address are kept.
            // networkConfig.GetServiceUri supplies the rest of the URI, and the reference
            // parameters become headers of the endpoint.
            var address = new EndpointAddress(networkConfig.GetServiceUri(subscriptionUri.PathAndQuery), addressHeaders.ToArray());

            var pullPointSubscriptionClient = new PullPointSubscriptionServiceClient();
            pullPointSubscriptionClient.Initialize(address.Uri.ToString(), networkConfig, clientConfig);
            // The reference parameter headers are also given to the pull-point client, so its
            // requests carry them.
            pullPointSubscriptionClient.SetHeaders(addressHeaders);

            try
            {
                // A failed synchronization-point request is only logged, and pulling goes on
                // without it.
                pullPointSubscriptionClient.SetSynchronizationPoint(new SetSynchronizationPointRequest(), cancellationToken);
            }
            catch (Exception exception)
            {
                Logger.Default.LogDebug(exception);
            }

            try
            {
                // Started is raised before the first pull. Stopped is raised in the finally block,
                // so every Started that is reached is matched by a Stopped.
                Started?.Invoke(this, EventArgs.Empty);

                while (!cancellationToken.IsCancellationRequested)
                {
                    var stopwatch = Stopwatch.StartNew();

                    // A new OperationContext for each pull, so the Response handed to listeners
                    // belongs to that pull.
                    var operationContext = new OperationContext();

                    var pullMessagesResponse = PullMessages(
                        pullPointSubscriptionClient,
                        operationContext,
                        cancellationToken);

                    messageReceived = true;

                    Logger.Default.LogDebug(
                        $"PullMessagesRequest CurrentTime = {clientConfig.ToServerTime(pullMessagesResponse.CurrentTime).ToLocalTime()} " +
                        $"TerminationTime = {clientConfig.ToServerTime(pullMessagesResponse.TerminationTime).ToLocalTime()}");

                    if (pullMessagesResponse.NotificationMessage == null ||
                        pullMessagesResponse.NotificationMessage.Length == 0)
                    {
                        // Time left of the 500 ms minimum since this pull began. A pull that
                        // returned empty after 120 ms waits 380 ms, and one that took 20 seconds
                        // does not wait at all.
                        var delay = TimeSpan.FromMilliseconds(_minimumNoMessagePullDelayMs) - stopwatch.Elapsed;
                    
                        if (delay.Ticks > 0)
                        {
                            Logger.Default.LogTrace("PullMessagesRequest Delay = {0} ms", delay.TotalMilliseconds);

                            // Returns early when the token is cancelled, and the loop condition
                            // then ends the pulling.
                            cancellationToken.WaitHandle.WaitOne(delay);
                        }

                        continue;
                    }

                    var eventArgs =
                        new NotificationMessageEventArgs(
                            pullMessagesResponse.NotificationMessage, operationContext.Response);

                    OnMessageReceived(eventArgs);
                }
            }
            catch (Exception exception)
            {
                Logger.Default.LogDebug(exception);
                throw;
            }
            finally
            {
                try
                {
                    // Sent with CancellationToken.None so the unsubscribe still goes out after the
                    // run token has been cancelled. Its own failure is only logged, which lets any
                    // earlier exception carry on to Run.
                    pullPointSubscriptionClient.Unsubscribe(
                        new UnsubscribeRequest
                        {
                            Unsubscribe = new Unsubscribe()
                        },
                        CancellationToken.None);
                }
                catch (Exception exception)
                {
                    Logger.Default.LogDebug(exception);
                }

                Stopped?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Turns one XML reference parameter into a WCF address header with the same local name and
        /// namespace.
        /// </summary>
        private class CustomAddressHeader : AddressHeader
        {
            private readonly XmlElement _xmlElement;

            public CustomAddressHeader(XmlElement xmlElement) : base()
            {
                _xmlElement = xmlElement;

                Name = xmlElement.LocalName;
                Namespace = xmlElement.NamespaceURI;
            }

            public override string Name { get; }

            public override string Namespace { get; }

            protected override void OnWriteAddressHeaderContents(XmlDictionaryWriter writer)
            {
                // Writes the child content of the stored element. The base AddressHeader writes
                // the enclosing element from Name and Namespace.
                _xmlElement.WriteContentTo(writer);
            }
        }
    }
}
