/*
 * Presents a video file source as an IDevice whose only real behaviour is turning a channel's file
 * configuration into a TransportConfigVideoFile for the handler. SetConfigData parses the
 * ChannelVideoFile element, stores it with the audio flag under a lock, and pushes the rebuilt
 * transport; GetTransportConfiguration reads a locked snapshot of those two fields.
 * GetConfigurationData reports only a single audio input, and the PTZ, log and command members
 * return neutral values.
 */
using System;
using System.Collections.Generic;
using CYNOTECManagedDevices.Serialization;
using CYNOTECManagedDevices.Serialization.Data;

namespace CYNOTECManagedDevices.VideoFile
{
    public class VideoFileDevice : IDevice
    {
        private readonly IDeviceEventHandler _handler;
        /// <summary>
        /// Guards _configuration and _audio together, so a reader sees both from the same
        /// SetConfigData call.
        /// </summary>
        private readonly object _lock = new object();
        private VideoFileConfiguration _configuration;
        private bool _audio;

        public VideoFileDevice(IDeviceEventHandler h, int resourceId, string resourceTitle)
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
            return TransportType.VideoFile;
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
        }

        public void SetConfigData(int channelId, string data, bool enableAudio, string state)
        {
            // Parsing happens before the lock; only the assignment of the result and the audio
            // flag is locked.
            var configuration = ConfigSerializer.Default.GetElement<VideoFileConfiguration>(data, DeviceModelFeature.ChannelVideoFile);
            lock (_lock)
            {
                _configuration = configuration;
                _audio = enableAudio;
            }

            // The handler is notified on every call, even when no file configuration was found,
            // and then receives an empty transport.
            _handler?.OnTransportConfigurationUpdated(channelId, GetTransportConfiguration());
        }

        ITransportConfiguration GetTransportConfiguration()
        {
            VideoFileConfiguration configuration;
            bool audio;
            lock (_lock)
            {
                configuration = _configuration;
                audio = _audio;
            }

            // With no configuration, an empty TransportConfigVideoFile is returned rather than
            // null, matching what SetConfigData hands to the handler.
            if (configuration == null)
                return new TransportConfigVideoFile();
            // Each stream falls back to a 40 ms delay when its own value is absent, so setting
            // only DelayMs still leaves SubstreamDelayMs at 40.
            return new TransportConfigVideoFile
            {
                Path = configuration.Path,
                DelayMs = configuration.DelayMs ?? 40,
                SubstreamPath = configuration.SubstreamPath,
                SubstreamDelayMs = configuration.SubstreamDelayMs ?? 40,
                Audio = audio
            };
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
            // Only the Capabilities flag adds content here; a request for Configuration alone
            // returns an empty ConfigurationData.
            if (flags.HasFlag(ConfigurationFlags.Capabilities))
            {
                result.AudioInputs = new List<AudioInput>
                {
                    new AudioInput {Id = "1", Title = "AVI Audio"}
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
    }
}
