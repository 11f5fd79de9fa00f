/*
 * Reads and changes a device's I/O resources through the version 1.0 DeviceIO service: audio
 * outputs and sources, video sources, digital inputs and relay outputs. Each query method builds
 * an empty request and sends it through the base class's Execute with the context's cancellation
 * token. It then takes one field from the response and passes that whole call as a factory to
 * context.GetOrCreate, under a fixed key from CacheId together with DeviceOnvif.CacheId.Device().
 * The two relay setters are not cached, and SetRelayOutputSettings afterwards removes the cached
 * relay output list.
 */
using System;
using Wcf.MessageContracts.Onvif;
using Wcf.MessageContracts.Onvif.Ver10.DeviceIO;
using DigitalInput = Wcf.MessageContracts.Onvif.DigitalInput;
using GetAudioOutputsRequest = Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioOutputsRequest;
using GetAudioSourcesRequest = Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioSourcesRequest;
using GetDigitalInputsRequest = Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetDigitalInputsRequest;
using GetRelayOutputsRequest = Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetRelayOutputsRequest;
using GetVideoSourcesRequest = Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoSourcesRequest;
using SetRelayOutputSettingsRequest = Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetRelayOutputSettingsRequest;
using SetRelayOutputSettingsResponse = Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetRelayOutputSettingsResponse;
using SetRelayOutputStateRequest = Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetRelayOutputStateRequest;
using SetRelayOutputStateResponse = Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetRelayOutputStateResponse;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    internal class DeviceIOClient10 : Client<DeviceIOServiceClient10>, IDeviceIOClientPart
    {
        /// <summary>
        /// Cache keys for the query methods. None of these queries take parameters, so each key is
        /// a constant string and a context holds at most one entry per query.
        /// </summary>
        public static class CacheId
        {
            public static readonly Func<string> GetCapabilities = () => "DeviceIOClient10.GetServiceCapabilities()";
            public static readonly Func<string> GetAudioOutputs = () => "DeviceIOClient10.GetAudioOutputs()";
            public static readonly Func<string> GetAudioSources = () => "DeviceIOClient10.GetAudioSources()";
            public static readonly Func<string> GetDigitalInputs = () => "DeviceIOClient10.GetDigitalInputs()";
            public static readonly Func<string> GetRelayOutputOptions = () => "DeviceIOClient10.GetRelayOutputOptions()";
            public static readonly Func<string> GetRelayOutputs = () => "DeviceClient10.GetRelayOutputs()";
            public static readonly Func<string> GetVideoSources = () => "DeviceIOClient10.GetVideoSources()";
        }

        /// <summary>
        /// Returns only the Capabilities element of the GetServiceCapabilities response, stored
        /// under the CacheId.GetCapabilities key.
        /// </summary>
        public Wcf.MessageContracts.Onvif.Capabilities GetServiceCapabilities(
            Context context)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));

            return context.GetOrCreate(
                CacheId.GetCapabilities(),
                () =>
                    Execute<Wcf.MessageContracts.Onvif.Capabilities>(
                        channel => channel.GetServiceCapabilities(new GetServiceCapabilitiesRequest(), context.CancellationToken)
                            .Capabilities), DeviceOnvif.CacheId.Device()
            );
        }

        /// <summary>
        /// Returns the Token array of the response, meaning the tokens of the audio outputs rather
        /// than full descriptions.
        /// </summary>
        public string[] GetAudioOutputs(Context context)
        {
            return context.GetOrCreate(
                CacheId.GetAudioOutputs(),
                () => Execute(c => c.GetAudioOutputs(new GetAudioOutputsRequest(), context.CancellationToken).Token), DeviceOnvif.CacheId.Device()
            );
        }

        public string[] GetAudioSources(Context context)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));

            return context.GetOrCreate(
                CacheId.GetAudioSources(),
                () =>
                    Execute(channel => channel.GetAudioSources(new GetAudioSourcesRequest(), context.CancellationToken).Token), DeviceOnvif.CacheId.Device()
            );
        }

        /// <summary>
        /// Like the audio queries, yields only the token array, here for video sources.
        /// </summary>
        public string[] GetVideoSources(Context context)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));
            return context.GetOrCreate(
                CacheId.GetVideoSources(),
                () =>
                    Execute(channel => channel.GetVideoSources(new GetVideoSourcesRequest(), context.CancellationToken).Token), DeviceOnvif.CacheId.Device()
            );
        }

        /// <summary>
        /// Unlike the token-only queries above, returns full DigitalInput objects taken from the
        /// response's DigitalInputs field.
        /// </summary>
        public DigitalInput[] GetDigitalInputs(Context context)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));

            return context.GetOrCreate(
                CacheId.GetDigitalInputs(),
                () =>
                    Execute(
                        channel => channel.GetDigitalInputs(new GetDigitalInputsRequest(), context.CancellationToken)
                            .DigitalInputs), DeviceOnvif.CacheId.Device()
            );
        }

        public RelayOutputOptions[] GetRelayOutputOptions(Context context)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));

            // The explicit generic argument fixes the cached type as RelayOutputOptions[], the
            // type of the response's RelayOutputOptions field.
            return context.GetOrCreate<RelayOutputOptions[]>(
                CacheId.GetRelayOutputOptions(),
                () =>
                    Execute(
                        channel => channel.GetRelayOutputOptions(new Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetRelayOutputOptionsRequest(), context.CancellationToken)
                            .RelayOutputOptions), DeviceOnvif.CacheId.Device()
            );
        }

        /// <summary>
        /// Returns the relay outputs with their settings. Its cache entry is the one that
        /// SetRelayOutputSettings removes.
        /// </summary>
        public RelayOutput[] GetRelayOutputs(Context context)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));

            return context.GetOrCreate(
                CacheId.GetRelayOutputs(),
                () =>
                    Execute(
                        channel => channel.GetRelayOutputs(new GetRelayOutputsRequest(), context.CancellationToken)
                            .RelayOutputs), DeviceOnvif.CacheId.Device()
            );
        }

        /// <summary>
        /// Sends the new settings for one relay output and then removes the GetRelayOutputs cache
        /// entry. That way a later GetRelayOutputs on the same context has to ask the device again,
        /// rather than return the list from before the change.
        /// </summary>
        public void SetRelayOutputSettings(RelayOutput relayOutput, Context context)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));

            var result = Execute(
                channel => channel.SetRelayOutputSettings(new SetRelayOutputSettingsRequest(relayOutput), context.CancellationToken)
            );

            // The entry is removed only after Execute returns. If the request throws, the cached
            // list stays as it was.
            context.RemoveFromCache(CacheId.GetRelayOutputs());
        }

        /// <summary>
        /// Switches one relay output to the given logical state. Only the token and context are
        /// null-checked, and no cache entry is touched.
        /// </summary>
        public void SetRelayOutputState(string relayOutputToken, RelayLogicalState relayLogicalState, Context context)
        {
            if (relayOutputToken == null) throw new ArgumentNullException(nameof(relayOutputToken));
            if (context == null) throw new ArgumentNullException(nameof(context));

            Execute(
                channel => channel.SetRelayOutputState(
                    new SetRelayOutputStateRequest(relayOutputToken, relayLogicalState),
                    context.CancellationToken));
        }
    }
}
