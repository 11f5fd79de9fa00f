/*
 * Wraps the version 1.0 PTZ operations, one method each. Every method builds the request message
 * from its arguments, hands the call and the context's cancellation token to the base Client's
 * Execute, and unwraps one field of the response. Reads of nodes, configurations and options go
 * through context.GetOrCreate under a key from CacheId, so the class itself keeps no state between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Wcf.MessageContracts.Onvif;
using Wcf.MessageContracts.Onvif.Ver10.Ptz;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    /// <summary>
    /// PTZ service client for the version 1.0 PTZ service. Nodes, configurations and options are
    /// cached with the device entry; presets and status are read from the device on every call.
    /// Moves and preset changes are required calls, so a device error reaches the caller.
    /// </summary>
    internal class PtzClient10 : Client<PtzServiceClient10>, IPtzClient
    {
        /// <summary>
        /// The third request field is left null, so no timeout is sent; how long the move runs is
        /// left to the device or to a later StopMove.
        /// </summary>
        public void ContinuousMove(string profileToken, PTZSpeed velocity, Context context)
        {
            Execute(c => c.ContinuousMove(new ContinuousMoveRequest(profileToken, velocity, null), context.CancellationToken), true);
        }

        public void AbsoluteMove(string profileToken, PTZVector destination, PTZSpeed speed, Context context)
        {
            Execute(c => c.AbsoluteMove(new AbsoluteMoveRequest(profileToken, destination, speed), context.CancellationToken), true);
        }

        /// <summary>
        /// The key contains nodeToken, so each node is cached under its own entry, apart from the
        /// GetNodes list; for example, token n1 is cached as "PtzClient10.GetNode(n1)".
        /// </summary>
        public PTZNode GetNode(string nodeToken, Context context)
        {
            return context.GetOrCreate(CacheId.GetNode(nodeToken),
                () => Execute(c => c.GetNode(new GetNodeRequest(nodeToken), context.CancellationToken).PTZNode), DeviceOnvif.CacheId.Device());
        }

        public PTZNode[] GetNodes(Context context)
        {
            return context.GetOrCreate(CacheId.GetNodes(),
                () => Execute(c => c.GetNodes(new GetNodesRequest(), context.CancellationToken).PTZNode), DeviceOnvif.CacheId.Device());
        }

        /// <summary>
        /// A null Value is replaced by an empty array, so callers can enumerate the presets without
        /// a null check.
        /// </summary>
        public IList<PTZPreset> GetPresets(string profileToken, Context context)
        {
            return Execute(c => c.GetPresets(new GetPresetsRequest(profileToken), context.CancellationToken).Preset, true).Value ?? new PTZPreset[0];
        }

        public PTZConfigurationOptions GetPtzConfigurationOptions(string configurationToken, Context context)
        {
            return context.GetOrCreate(CacheId.GetConfigurationOptions(configurationToken),
                () => Execute(c => c.GetConfigurationOptions(new GetConfigurationOptionsRequest(configurationToken), context.CancellationToken).PTZConfigurationOptions),
                DeviceOnvif.CacheId.Device());
        }

        public IList<PTZConfiguration> GetPtzConfigurations(Context context)
        {
            return context.GetOrCreate(CacheId.GetConfigurations(),
                () => Execute(c => c.GetConfigurations(new GetConfigurationsRequest(), context.CancellationToken).PTZConfiguration), DeviceOnvif.CacheId.Device());
        }

        /// <summary>
        /// The null leaves speed out of the request; under the ONVIF PTZ rules the device then
        /// moves at its default speed.
        /// </summary>
        public void GotoHomePosition(string profileToken, Context context)
        {
            Execute(c => c.GotoHomePosition(new GotoHomePositionRequest(profileToken, null), context.CancellationToken), true);
        }

        /// <summary>
        /// As with the home position, no speed is sent, so the device's default speed applies.
        /// </summary>
        public void GotoPreset(string profileToken, string presetToken, Context context)
        {
            Execute(c => c.GotoPreset(new GotoPresetRequest(profileToken, presetToken, null), context.CancellationToken), true);
        }

        /// <summary>
        /// Per ONVIF, translation is relative to the current position, unlike the destination of
        /// AbsoluteMove.
        /// </summary>
        public void RelativeMove(string profileToken, PTZVector translation, PTZSpeed speed, Context context)
        {
            Execute(c => c.RelativeMove(new RelativeMoveRequest(profileToken, translation, speed), context.CancellationToken), true);
        }

        /// <summary>
        /// There is no fallback here: a null Value reaches the caller as null.
        /// </summary>
        public PTZStatus GetStatus(string profileToken, Context context)
        {
            return Execute(c => c.GetStatus(new GetStatusRequest(profileToken), context.CancellationToken).PTZStatus, true).Value;
        }

        public void RemovePreset(string profileToken, string presetToken, Context context)
        {
            Execute(c => c.RemovePreset(new RemovePresetRequest(profileToken, presetToken), context.CancellationToken), true);
        }

        /// <summary>
        /// Per ONVIF, a null presetToken asks the device to create a new preset, while an existing
        /// token overwrites that preset's position.
        /// </summary>
        public void SetPreset(string profileToken, string presetName, string presetToken, Context context)
        {
            Execute(c => c.SetPreset(new SetPresetRequest(profileToken, presetName, presetToken), context.CancellationToken), true);
        }

        /// <summary>
        /// panTilt and zoom choose which movements stop; passing both as true stops all motion.
        /// </summary>
        public void StopMove(string profileToken, bool panTilt, bool zoom, Context context)
        {
            Execute(c => c.Stop(new StopRequest(profileToken, panTilt, zoom), context.CancellationToken), true);
        }

        /// <summary>
        /// Every key starts with the class name, so entries of the 1.0 and 2.0 clients cannot
        /// collide with each other in one device cache; tokens are embedded exactly as given.
        /// </summary>
        public static class CacheId
        {
            public static readonly Func<string> GetNodes = () => "PtzClient10.GetNodes()";

            public static readonly Func<string, string> GetNode = nodeToken => "PtzClient10.GetNode(" + nodeToken + ")";

            public static readonly Func<string> GetConfigurations = () => "PtzClient10.GetConfigurations()";

            public static readonly Func<string, string> GetConfigurationOptions = configurationToken => "PtzClient10.GetConfigurationOptions(" + configurationToken + ")";
        }
    }
}
