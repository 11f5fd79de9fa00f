/*
 * Builds a device from chained collaborators and keeps its request handler and HTTP listener in
 * step with the server configuration. CreateDevice wraps digest and WS-Security authentication in
 * an access control object, passes that to a client request handler, and gives the handler to a
 * listener. UpdateConfiguration and SetChannelsParameters share one lock and one channel parameter
 * dictionary, which the live stream collection references. The listener reports status back
 * through SetStatus, which notifies the event handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OnvifServer.Digest;

namespace OnvifServer
{
    public class DeviceFactory
    {
        public static IDevice CreateDevice(int id, IOnvifServerManagerEventHandler onvifServerManagerEventHandler)
        {
            var digestAuthenticationManager = new DigestAuthenticationManager(
                id, onvifServerManagerEventHandler, DigestQop.Auth, DigestAlgorithm.None);
            var wsAuthenticationManager = new WSSAuthManager();
            var accessControl = new AccessControl(
                digestAuthenticationManager, wsAuthenticationManager);
            var clientRequestHandler = new ClientRequestHandler(
                id, accessControl, onvifServerManagerEventHandler);
            var httpListener = new HttpListener(clientRequestHandler);
            return new Device(id, onvifServerManagerEventHandler, clientRequestHandler, httpListener);
        }
    }

    internal class Device : IDevice
    {
        public Device(
            int id,
            IOnvifServerManagerEventHandler eventHandler,
            ClientRequestHandler clientRequestHandler,
            OnvifServer.HttpListener listener)
        {
            _id = id;
            _eventHandler = eventHandler;
            _clientRequestHandler = clientRequestHandler;
            _httpListener = listener;
        }

        public void UpdateConfiguration(ServerConfiguration serverConfiguration)
        {
            lock (_lock)
            {
                List<ArchiveStream>? archiveStreams = new List<ArchiveStream>();
                // The collection references the current parameter dictionary rather than holding
                // its own, so a later SetChannelsParameters call reaches it through _config.
                StreamCollection streamCollection = new StreamCollection()
                {
                    ChannelParamsDictionary = _channelParameters
                };

                if (null != serverConfiguration.Channels)
                {
                    // Channels are added in ascending ChannelId order. Only channels with a
                    // positive main stream RTSP port get live and archive mainstream entries, so a
                    // port of 0 leaves the channel out of both lists.
                    foreach (var streamConfig in serverConfiguration.Channels.OrderBy(x => x.ChannelId))
                    {
                        if (0 < streamConfig.MainStreamRtspPort)
                        {
                            streamCollection.AddStream(MediaStream.CreateStream(streamConfig, EStream.Mainstream));
                            archiveStreams.Add(ArchiveStream.CreateArchiveStream(streamConfig, EStream.Mainstream));
                        }
                    }
                }
                _config = new Config()
                {
                    ServerConfiguration = serverConfiguration,
                    LiveStreams = streamCollection,
                    ArchiveStreams = archiveStreams
                };
                // The handler receives the new Config before the listener is started or kept, so
                // requests on the new prefix see the new streams.
                _clientRequestHandler.UpdateConfiguration(_config);

                // An empty address becomes "*", so the listener takes requests on every host name
                // for the configured port.
                string listeningAddress = string.IsNullOrEmpty(serverConfiguration.ListeningAddressIPv4) ?
                    "*" : serverConfiguration.ListeningAddressIPv4;
                var configuredPrefix = string.Format(
                    "http://{0}:{1}/",
                    listeningAddress,
                    serverConfiguration.ListenPort);
                // Listen does nothing when its thread is alive with the same prefix, so an
                // unchanged address and port keep the running listener. The callback swallows
                // exceptions from SetStatus so the worker thread keeps going, and returns null
                // because the worker ignores the result.
                _httpListener.Listen(configuredPrefix, serverConfiguration.ResourceId,
                    (status) =>
                    {
                        try
                        {
                            SetStatus(status);
                        }
                        catch (Exception)
                        { }
                        return null;
                    }
                    );
            }
        }

        public void SetChannelsParameters(Dictionary<int, ChannelParameters> channelParametersDict)
        {
            lock (_lock)
            {
                // Null becomes an empty dictionary, so the stream collection never receives null
                // from here.
                _channelParameters = channelParametersDict ?? new();
                // Before the first UpdateConfiguration there is no config yet; that call picks up
                // the stored dictionary when it builds the collection.
                if ((null != _config) && (null != _config.LiveStreams))
                {
                    _config.LiveStreams.ChannelParamsDictionary = _channelParameters;
                }
            }
        }

        public DeviceStatus GetStatus()
        {
            return _status;
        }

        /// <summary>
        /// Also called from the listener's worker thread. The status is stored before
        /// OnStatusUpdated fires, so the handler can read it through GetStatus.
        /// </summary>
        public void SetStatus(DeviceStatus status)
        {
            _status = status;
            _eventHandler.OnStatusUpdated();
        }

        /// <summary>
        /// Subscriptions end first. StopListening then joins the worker thread, so this blocks
        /// until the listener has shut down.
        /// </summary>
        public void Terminate()
        {
            _clientRequestHandler?.TerminateSubscriptions();
            _httpListener.StopListening();
        }

        public void UpdateChannelMotion(MotionData motionData)
        {
            if (null != _clientRequestHandler)
            {
                _clientRequestHandler.HandleMotionData(motionData);
            }
            _eventHandler?.OnMotionDataUpdated(motionData);
        }

        private IOnvifServerManagerEventHandler _eventHandler;
        private ClientRequestHandler _clientRequestHandler;
        private OnvifServer.HttpListener _httpListener;
        private Config? _config;

        private DeviceStatus _status = new();
        private Dictionary<int, ChannelParameters> _channelParameters = new();
        private readonly object _lock = new();
        readonly int _id;
    }
}
