/*
 * Answers ONVIF device IO queries from the most recent Config handed to UpdateConfiguration, which
 * the service methods read but never change. The live stream dictionary in that config is the only
 * data source: GetVideoSources turns each stream into its video source token, and
 * GetServiceCapabilities reports the number of streams as the video source count. Every other
 * count in the capabilities is fixed at zero, and the audio, digital input and relay output
 * queries answer with empty arrays. Each reader copies _config into a local first and treats a
 * null config, stream collection or stream dictionary as having no streams.
 */
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using OnvifServer.DeviceIo;

namespace OnvifServer
{
    internal class OnvifServiceDeviceIo : DeviceIOPort
    {
        /// <summary>
        /// Replaced whole by UpdateConfiguration and null until its first call, which every reader
        /// handles like a config with no streams.
        /// </summary>
        private Config _config;

        /// <summary>
        /// Stores the reference as given with no null check, so passing null sends every reader
        /// back to its empty answer.
        /// </summary>
        public void UpdateConfiguration(Config config)
        {
            _config = config;
        }

        public GetAudioOutputConfigurationResponse GetAudioOutputConfiguration(GetAudioOutputConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        public Task<GetAudioOutputConfigurationResponse> GetAudioOutputConfigurationAsync(GetAudioOutputConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        public GetAudioOutputConfigurationOptionsResponse GetAudioOutputConfigurationOptions(GetAudioOutputConfigurationOptionsRequest request)
        {
            throw new System.NotImplementedException();
        }

        public Task<GetAudioOutputConfigurationOptionsResponse> GetAudioOutputConfigurationOptionsAsync(GetAudioOutputConfigurationOptionsRequest request)
        {
            throw new System.NotImplementedException();
        }

        [return: MessageParameter(Name = "Token")]
        public GetAudioOutputsResponse GetAudioOutputs(GetAudioOutputsRequest request)
        {
            List<string> list = new List<string>();
            // Reading the field once into a local means the whole call works on one config even if
            // UpdateConfiguration swaps _config meanwhile.
            Config config = _config;
            if (config?.LiveStreams?.Streams != null)
            {
                foreach (KeyValuePair<string, MediaStream> stream in config.LiveStreams.Streams)
                {
                    _ = stream.Value;
                }
            }

            // Nothing is added to the list, so the response carries an empty token array whatever
            // the config holds, in line with AudioOutputs being 0 in GetServiceCapabilities.
            return new GetAudioOutputsResponse(list.ToArray());
        }

        public Task<GetAudioOutputsResponse> GetAudioOutputsAsync(GetAudioOutputsRequest request)
        {
            throw new System.NotImplementedException();
        }

        public GetAudioSourceConfigurationResponse GetAudioSourceConfiguration(GetAudioSourceConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        public Task<GetAudioSourceConfigurationResponse> GetAudioSourceConfigurationAsync(GetAudioSourceConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        public GetAudioSourceConfigurationOptionsResponse GetAudioSourceConfigurationOptions(GetAudioSourceConfigurationOptionsRequest request)
        {
            throw new System.NotImplementedException();
        }

        public Task<GetAudioSourceConfigurationOptionsResponse> GetAudioSourceConfigurationOptionsAsync(GetAudioSourceConfigurationOptionsRequest request)
        {
            throw new System.NotImplementedException();
        }

        [return: MessageParameter(Name = "Token")]
        public GetAudioSourcesResponse GetAudioSources(GetAudioSourcesRequest request)
        {
            List<string> list = new List<string>();
            // Same single read of _config as in the other readers, so the null checks and the loop
            // see the same object.
            Config config = _config;
            if (config?.LiveStreams?.Streams != null)
            {
                foreach (KeyValuePair<string, MediaStream> stream in config.LiveStreams.Streams)
                {
                    MediaStream value = stream.Value;
                }
            }

            // The list stays empty here as well, matching the AudioSources count of 0 that
            // GetServiceCapabilities reports.
            return new GetAudioSourcesResponse(list.ToArray());
        }

        public Task<GetAudioSourcesResponse> GetAudioSourcesAsync(GetAudioSourcesRequest request)
        {
            throw new System.NotImplementedException();
        }

        [return: MessageParameter(Name = "DigitalInputOptions")]
        public DigitalInputConfigurationOptions GetDigitalInputConfigurationOptions(string Token)
        {
            throw new System.NotImplementedException();
        }

        [return: MessageParameter(Name = "DigitalInputOptions")]
        public Task<DigitalInputConfigurationOptions> GetDigitalInputConfigurationOptionsAsync(string Token)
        {
            throw new System.NotImplementedException();
        }

        [return: MessageParameter(Name = "DigitalInputs")]
        public GetDigitalInputsResponse GetDigitalInputs(GetDigitalInputsRequest request)
        {
            // Built without looking at the config, so the answer is always an empty array,
            // consistent with DigitalInputs being 0 in GetServiceCapabilities.
            List<DigitalInput> list = new List<DigitalInput>();
            return new GetDigitalInputsResponse(list.ToArray());
        }

        public Task<GetDigitalInputsResponse> GetDigitalInputsAsync(GetDigitalInputsRequest request)
        {
            throw new System.NotImplementedException();
        }

        [return: MessageParameter(Name = "RelayOutputOptions")]
        public GetRelayOutputOptionsResponse GetRelayOutputOptions(GetRelayOutputOptionsRequest request)
        {
            throw new System.NotImplementedException();
        }

        public Task<GetRelayOutputOptionsResponse> GetRelayOutputOptionsAsync(GetRelayOutputOptionsRequest request)
        {
            throw new System.NotImplementedException();
        }

        public GetRelayOutputsResponse GetRelayOutputs(GetRelayOutputsRequest request)
        {
            // Likewise always empty, matching the RelayOutputs count of 0 reported by
            // GetServiceCapabilities.
            List<RelayOutput> list = new List<RelayOutput>();
            return new GetRelayOutputsResponse(list.ToArray());
        }

        public Task<GetRelayOutputsResponse> GetRelayOutputsAsync(GetRelayOutputsRequest request)
        {
            throw new System.NotImplementedException();
        }

        [return: MessageParameter(Name = "SerialPortConfiguration")]
        public SerialPortConfiguration GetSerialPortConfiguration(string SerialPortToken)
        {
            throw new System.NotImplementedException();
        }

        [return: MessageParameter(Name = "SerialPortConfiguration")]
        public Task<SerialPortConfiguration> GetSerialPortConfigurationAsync(string SerialPortToken)
        {
            throw new System.NotImplementedException();
        }

        [return: MessageParameter(Name = "SerialPortOptions")]
        public SerialPortConfigurationOptions GetSerialPortConfigurationOptions(string SerialPortToken)
        {
            throw new System.NotImplementedException();
        }

        [return: MessageParameter(Name = "SerialPortOptions")]
        public Task<SerialPortConfigurationOptions> GetSerialPortConfigurationOptionsAsync(string SerialPortToken)
        {
            throw new System.NotImplementedException();
        }

        [return: MessageParameter(Name = "SerialPort")]
        public GetSerialPortsResponse GetSerialPorts(GetSerialPortsRequest request)
        {
            throw new System.NotImplementedException();
        }

        public Task<GetSerialPortsResponse> GetSerialPortsAsync(GetSerialPortsRequest request)
        {
            throw new System.NotImplementedException();
        }

        [return: MessageParameter(Name = "Capabilities")]
        public Capabilities GetServiceCapabilities()
        {
            // Only VideoSources depends on the config; every other count is set to a fixed 0 so
            // clients see no audio, video output, relay, serial or digital input endpoints.
            Capabilities capabilities = new Capabilities();
            capabilities.AudioOutputs = 0;
            capabilities.AudioSources = 0;
            capabilities.VideoOutputs = 0;
            // Counting starts at 0 and each stream adds one, so with three streams VideoSources is
            // 3, and with no config it is 0.
            capabilities.VideoSources = 0;
            // The local copy keeps the null checks and the counting loop on the same config, so
            // the count matches the dictionary that was checked.
            Config config = _config;
            if (config?.LiveStreams?.Streams != null)
            {
                foreach (KeyValuePair<string, MediaStream> stream in config.LiveStreams.Streams)
                {
                    capabilities.VideoSources++;
                }
            }

            capabilities.RelayOutputs = 0;
            capabilities.SerialPorts = 0;
            capabilities.DigitalInputs = 0;
            return capabilities;
        }

        [return: MessageParameter(Name = "Capabilities")]
        public Task<Capabilities> GetServiceCapabilitiesAsync()
        {
            throw new System.NotImplementedException();
        }

        public GetVideoOutputConfigurationResponse GetVideoOutputConfiguration(GetVideoOutputConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        public Task<GetVideoOutputConfigurationResponse> GetVideoOutputConfigurationAsync(GetVideoOutputConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        public GetVideoOutputConfigurationOptionsResponse GetVideoOutputConfigurationOptions(GetVideoOutputConfigurationOptionsRequest request)
        {
            throw new System.NotImplementedException();
        }

        public Task<GetVideoOutputConfigurationOptionsResponse> GetVideoOutputConfigurationOptionsAsync(GetVideoOutputConfigurationOptionsRequest request)
        {
            throw new System.NotImplementedException();
        }

        [return: MessageParameter(Name = "VideoOutputs")]
        public GetVideoOutputsResponse GetVideoOutputs(GetVideoOutputsRequest request)
        {
            throw new System.NotImplementedException();
        }

        public Task<GetVideoOutputsResponse> GetVideoOutputsAsync(GetVideoOutputsRequest request)
        {
            throw new System.NotImplementedException();
        }

        public GetVideoSourceConfigurationResponse GetVideoSourceConfiguration(GetVideoSourceConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        public Task<GetVideoSourceConfigurationResponse> GetVideoSourceConfigurationAsync(GetVideoSourceConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        public GetVideoSourceConfigurationOptionsResponse GetVideoSourceConfigurationOptions(GetVideoSourceConfigurationOptionsRequest request)
        {
            throw new System.NotImplementedException();
        }

        public Task<GetVideoSourceConfigurationOptionsResponse> GetVideoSourceConfigurationOptionsAsync(GetVideoSourceConfigurationOptionsRequest request)
        {
            throw new System.NotImplementedException();
        }

        [return: MessageParameter(Name = "Token")]
        public GetVideoSourcesResponse GetVideoSources(GetVideoSourcesRequest request)
        {
            // Builds one entry per stream in the dictionary's enumeration order, so the length
            // equals the VideoSources count GetServiceCapabilities gives for the same config; for
            // example streams with tokens T1 and T2 give [T1, T2]. Tokens are not deduplicated, so
            // two streams sharing a token list it twice.
            List<string> list = new List<string>();
            // Read once so a concurrent UpdateConfiguration can't change the dictionary being
            // walked between the null check and the loop.
            Config config = _config;
            if (config?.LiveStreams?.Streams != null)
            {
                foreach (KeyValuePair<string, MediaStream> stream in config.LiveStreams.Streams)
                {
                    // The dictionary key is not used; the token comes from the stream itself.
                    list.Add(stream.Value.VideoSourceToken);
                }
            }

            return new GetVideoSourcesResponse(list.ToArray());
        }

        public Task<GetVideoSourcesResponse> GetVideoSourcesAsync(GetVideoSourcesRequest request)
        {
            throw new System.NotImplementedException();
        }

        public SendReceiveSerialCommandResponse SendReceiveSerialCommand(SendReceiveSerialCommandRequest request)
        {
            throw new System.NotImplementedException();
        }

        public Task<SendReceiveSerialCommandResponse> SendReceiveSerialCommandAsync(SendReceiveSerialCommandRequest request)
        {
            throw new System.NotImplementedException();
        }

        public SetAudioOutputConfigurationResponse SetAudioOutputConfiguration(SetAudioOutputConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        public Task<SetAudioOutputConfigurationResponse> SetAudioOutputConfigurationAsync(SetAudioOutputConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        public SetAudioSourceConfigurationResponse SetAudioSourceConfiguration(SetAudioSourceConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        public Task<SetAudioSourceConfigurationResponse> SetAudioSourceConfigurationAsync(SetAudioSourceConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        public SetDigitalInputConfigurationsResponse SetDigitalInputConfigurations(SetDigitalInputConfigurationsRequest request)
        {
            throw new System.NotImplementedException();
        }

        public Task<SetDigitalInputConfigurationsResponse> SetDigitalInputConfigurationsAsync(SetDigitalInputConfigurationsRequest request)
        {
            throw new System.NotImplementedException();
        }

        public void SetRelayOutputSettings(RelayOutput RelayOutput)
        {
            throw new System.NotImplementedException();
        }

        public Task SetRelayOutputSettingsAsync(RelayOutput RelayOutput)
        {
            throw new System.NotImplementedException();
        }

        public SetRelayOutputStateResponse SetRelayOutputState(SetRelayOutputStateRequest request)
        {
            throw new System.NotImplementedException();
        }

        public Task<SetRelayOutputStateResponse> SetRelayOutputStateAsync(SetRelayOutputStateRequest request)
        {
            throw new System.NotImplementedException();
        }

        public void SetSerialPortConfiguration(SerialPortConfiguration SerialPortConfiguration, bool ForcePersistance)
        {
            throw new System.NotImplementedException();
        }

        public Task SetSerialPortConfigurationAsync(SerialPortConfiguration SerialPortConfiguration, bool ForcePersistance)
        {
            throw new System.NotImplementedException();
        }

        public SetVideoOutputConfigurationResponse SetVideoOutputConfiguration(SetVideoOutputConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        public Task<SetVideoOutputConfigurationResponse> SetVideoOutputConfigurationAsync(SetVideoOutputConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        public SetVideoSourceConfigurationResponse SetVideoSourceConfiguration(SetVideoSourceConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        public Task<SetVideoSourceConfigurationResponse> SetVideoSourceConfigurationAsync(SetVideoSourceConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }
    }
}
