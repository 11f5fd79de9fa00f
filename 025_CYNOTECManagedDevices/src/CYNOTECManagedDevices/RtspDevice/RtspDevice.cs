/*
 * Presents a plain RTSP source as an IDevice without PTZ, edge recording or device logs.
 * SetDeviceConfig and SetConfigData store network settings, stream paths, RTSP options and the
 * audio flag under a lock, then rebuild a TransportConfigRtsp from the current snapshot and push
 * it to the handler. GetConfigurationData advertises the RTSP options the configuration may set
 * and a single audio input.
 */
using System;
using System.Collections.Generic;
using CYNOTECManagedDevices.Onvif;
using CYNOTECManagedDevices.Serialization;
using CYNOTECManagedDevices.Serialization.Data;
using Helpers = CYNOTECManagedDevices.Onvif.Helpers;

namespace CYNOTECManagedDevices.RtspDevice
{
    public class RtspDevice : IDevice
    {
        /// <summary>
        /// Used both as the advertised default and as the port whenever the configuration gives
        /// none.
        /// </summary>
        private const int RtspPort = 554;
        private readonly IDeviceEventHandler _handler;
        /// <summary>
        /// Guards the four configuration fields, which SetDeviceConfig and SetConfigData write and
        /// GetTransportConfiguration reads.
        /// </summary>
        private readonly object _lock = new object();
        private bool _audio;
        private RstpDeviceConfiguration _configuration;
        private NetworkConfig _networkConfig;
        private RtspConfiguration _rtspConfiguration;

        public RtspDevice(IDeviceEventHandler h, int resourceId, string resourceTitle)
        {
            _handler = h;
        }

        public void ActivateChannel(int channelId, bool activate)
        {
        }

        public void Terminate()
        {
        }

        public TransportType GetTransportType()
        {
            return TransportType.RTSP;
        }

        public TransportType GetEdgeTransportType()
        {
            return (TransportType)(-1);
        }

        public EdgeRecordingData GetEdgeRecordingData(int channelId, DateTime from, DateTime till)
        {
            return null;
        }

        public void CheckConfiguration(int channelId)
        {
        }

        public void UpdateMonitoringStatus(int channelId, bool activate)
        {
        }

        public void SetDeviceConfig(string deviceTitle, NetworkConfig config, List<DigitalOutputConfig> digitalOutputConfigList, string advancedConfig)
        {
            lock (_lock)
            {
                _networkConfig = config;
            }

            // Nothing is reported until SetConfigData has stored a channel configuration; after
            // that, network changes are pushed for channel 0.
            var transportConfiguration = GetTransportConfiguration();
            if (transportConfiguration != null)
                _handler?.OnTransportConfigurationUpdated(0, transportConfiguration);
        }

        public void SetConfigData(int channelId, string data, bool enableAudio, string state)
        {
            // Both elements are parsed outside the lock; only the assignments below are locked, so
            // a reader never sees one element updated without the other.
            var configuration = ConfigSerializer.Default.GetElement<RstpDeviceConfiguration>(data, DeviceModelFeature.ChannelRstpDevice);
            var rtspConfiguration = ConfigSerializer.Default.GetElement<RtspConfiguration>(data, DeviceModelFeature.ChannelRtsp);
            lock (_lock)
            {
                _configuration = configuration;
                _rtspConfiguration = rtspConfiguration;
                _audio = enableAudio;
            }

            var transportConfiguration = GetTransportConfiguration();
            // When no RTSP device element is present, the handler still receives an empty
            // TransportConfigRtsp for the channel, not null.
            if (transportConfiguration == null)
                transportConfiguration = new TransportConfigRtsp();
            var cfg = transportConfiguration;
            _handler?.OnTransportConfigurationUpdated(channelId, cfg);
        }

        public PtzCapabilityFlag GetPtzCapabilityFlags(int channelId)
        {
            return PtzCapabilityFlag.None;
        }

        public void PtzReset(int channelId)
        {
        }

        public int GetPtzPresetCount(int channelId)
        {
            return 0;
        }

        public string GetPtzPresetName(int channelId, int index)
        {
            return null;
        }

        public void ActivatePtzPreset(int channelId, int index)
        {
        }

        public void SavePtzPreset(int channelId, int index, string name, PtzPresetSaveFlags flags)
        {
        }

        public PtzControlPropertyInformation GetPtzPropertyInformation(int channelId, PTZControlProperty property)
        {
            return null;
        }

        public void SetPtzProperty(int channelId, PTZControlProperty property, PtzPropertySetMode mode, double v1, double v2)
        {
        }

        public DeviceConfigurationData GetConfigurationData(DeviceConfigurationFlags flags)
        {
            return null;
        }

        public PtzViewPointCapabilityFlag GetPtzViewPointCapabilityFlags(int channelId)
        {
            return PtzViewPointCapabilityFlag.None;
        }

        public void PanTiltTo(int channelId, int streamId, double x, double y)
        {
        }

        public void PanTiltZoomTo(int channelId, int streamId, double x, double y, double w, double h)
        {
        }

        public ConfigurationData GetConfigurationData(int channelId, ConfigurationFlags flags)
        {
            var result = new ConfigurationData();
            // Both flags may be passed together; each one fills its own part of the result
            // independently.
            if (flags.HasFlag(ConfigurationFlags.Configuration))
            {
                // The options are keyed by the ChannelRtsp feature name, the same key
                // SetConfigData reads the RTSP settings from.
                var dict = new Dictionary<string, object>
                {
                    { DeviceModelFeature.ChannelRtsp, GetRtspConfigurationOptions() }
                };
                var serialized = ConfigSerializer.Default.Serialize(dict);
                result.Configuration = serialized;
            }

            if (flags.HasFlag(ConfigurationFlags.Capabilities))
            {
                result.AudioInputs = new List<AudioInput>
                {
                    new AudioInput {Id = "1", Title = "RTSP Audio"}
                };
            }

            return result;
        }

        public void SetDigitalOutputState(string outputId, bool activate)
        {
        }

        public string GetDeviceLog(string requestData, out bool isCompressed)
        {
            isCompressed = false;
            return string.Empty;
        }

        public void UpdateDeviceStatus(int channelId, DeviceStatus status)
        {
        }

        public void SaveToDeviceLog(int channelId, int level, string text)
        {
        }

        public string ExecuteDeviceCommand(int channelId, string text)
        {
            return string.Empty;
        }

        public void ProcessTransportCustomData(int channelId, string data)
        {
        }

        private RtspConfigurationOptions GetRtspConfigurationOptions()
        {
            // DefaultPort and the false defaults agree with the fallbacks used in
            // GetTransportConfiguration for absent values; DefaultAddAcceptHeaderForDescribe is
            // null here, and an absent value there is read as true.
            return new RtspConfigurationOptions
            {
                SupportedRtspStreamTypes = new List<RtspStreamType>
                {
                    RtspStreamType.Udp, RtspStreamType.Multicast, RtspStreamType.Tcp
                },
                DefaultPort = RtspPort,
                HasUsePortForDescribe = true,
                DefaultUsePortForDescribe = false,
                HasAddAcceptHeaderForDescribe = true,
                DefaultAddAcceptHeaderForDescribe = null,
                HasJpegDimensionOverflow = true,
                DefaultJpegDimensionOverflow = false,
                HasProcessRtpExtensionData = true,
                DefaultProcessRtpExtensionData = false
            };
        }

        private ITransportConfiguration GetTransportConfiguration()
        {
            RstpDeviceConfiguration configuration;
            RtspConfiguration rtspConfiguration;
            NetworkConfig networkConfig;
            bool audioEnabled;
            // Everything is copied in one locked step, so the transport is built from a single
            // consistent snapshot.
            lock (_lock)
            {
                networkConfig = _networkConfig;
                configuration = _configuration;
                rtspConfiguration = _rtspConfiguration;
                audioEnabled = _audio;
            }

            // Without a device configuration there are no paths, so no transport is produced.
            if (configuration == null)
                return null;
            var rtpMode = rtspConfiguration?.RtspStreamType ?? RtspStreamType.Udp;
            // The value -1 marks "no port given" and is replaced by 554 below.
            var port = rtspConfiguration?.Port ?? -1;
            // HTTP authentication is chosen unless UseBasicAuth is explicitly true, and the Accept
            // header is added unless explicitly disabled; with no RTSP element at all, the options
            // are UseHTTPAuthentication plus AddAcceptHeaderForDescribe, with UDP on port 554.
            var rtspOptions = (!(rtspConfiguration?.UseBasicAuth ?? false) ? RtspOption.UseHTTPAuthentication : 0)
                              | (rtspConfiguration?.UsePortForDescribe ?? false ? RtspOption.UsePortForDescribe : 0)
                              | ((rtspConfiguration?.AddAcceptHeaderForDescribe ?? true)
                                  ? RtspOption.AddAcceptHeaderForDescribe
                                  : 0)
                              | ((rtspConfiguration?.JpegDimensionOverflow ?? false) ? RtspOption.OverflowSize : 0)
                              | ((rtspConfiguration?.ProcessRtpExtensionData ?? false)
                                  ? RtspOption.ProcessRtpExtensionData
                                  : 0);
            // The main stream and the substream share the same host, credentials and port; only
            // their paths differ.
            var transportConfiguration = new TransportConfigRtsp
            {
                Host = networkConfig.Host,
                SubstreamHost = networkConfig.Host,
                Username = networkConfig.User,
                Password = networkConfig.Password,
                RtpMode = Helpers.ToRtpMode(rtpMode),
                RtspOptions = rtspOptions,
                Path = configuration.Path,
                SubstreamPath = configuration.SubstreamPath,
                Port = port != -1 ? port : RtspPort,
                SubstreamPort = port != -1 ? port : RtspPort,
                AudioEnabled = audioEnabled
            };
            return transportConfiguration;
        }
    }
}
