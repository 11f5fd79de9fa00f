/*
 * Adapts the plugin host's device interface to a single LPR event monitor. SetModel must run
 * first: it reads the port and monitor type from the model's plugin data and creates the monitor.
 * Until then the other calls do nothing, because Monitor is null. Channel activation, device
 * config and termination are forwarded to the monitor, and their exceptions are logged as warnings
 * instead of propagating. The callback, monitor and default port are each read and written under
 * one shared lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using OnvifPluginHelpers;
using CYNOTECManagedDevices;
using CYNOTECManagedDevices.Serialization;

namespace MelteTix
{
    public class MelteTixDevice : IOnvifDevicePlugin
    {
        public MelteTixDevice(IOnvifPluginCallBack callback)
        {
            Callback = callback;
        }

        public void SetModel(Model model)
        {
            int? port = null;
            string type = string.Empty;
            // With no plugin data, type stays empty, which selects the Draretia monitor, and the
            // port stays null.
            if (model?.DataDict != null && model.DataDict.ContainsKey(DeviceModelFeature.DeviceMelteTix))
            {
                var data = model.DataDict[DeviceModelFeature.DeviceMelteTix];
                port = ConfigSerializer.Default.GetElement<int?>(data, "Port");
                type = ConfigSerializer.Default.GetElement<string>(data, "Type");
            }
            DefaultTcpServerPort = port;
            // An unknown type makes CreateEventMonitor throw NotSupportedException, which SetModel
            // doesn't catch. In that case the port has already been stored but the previous
            // monitor stays in place.
            Monitor = CreateEventMonitor(type);
            Callback?.Info(null, "Event monitor has been created; type \"{0}\"", Monitor?.Type);
        }

        public Services GetServices()
        {
            // Advertises only VCA rule definitions as configuration and declines RTSP metadata;
            // PushMetadata has no body.
            return new Services() { ConfigurationFlags = ConfigurationFlags.VcaRuleDefs, RtspMetadataSubscription = false };
        }

        public void ActivateChannel(int channelId, bool activate)
        {
            try
            {
                if (activate)
                {
                    Monitor?.Start(channelId, Callback);
                }
                else
                {
                    Monitor?.Stop(channelId);
                }
            }
            catch (Exception e)
            {
                Callback?.Warning(e, "Failed to activate/deactivate LPR monitor");
            }
        }

        public void PushMetadata(int channelId, string data)
        {
        }

        public ConfigurationData GetConfigurationData(int channelId, ConfigurationFlags flags)
        {
            ConfigurationData configurationData = null;
            // Returns null unless VCA rule definitions are requested. The definitions come from
            // the monitor, or are null when no monitor exists yet.
            if (flags.HasFlag(ConfigurationFlags.VcaRuleDefs))
            {
                configurationData = configurationData ?? new ConfigurationData();
                configurationData.VcaRuleDefs = Monitor?.GetVcaRuleDefinitions();
            }
            return configurationData;
        }

        public void SetDeviceConfig(string deviceTitle, NetworkConfig config, List<DigitalOutputConfig> digitalOutputConfigList, string advancedConfig)
        {
            try
            {
                // The stored default port is passed with every update, so the monitor gets the
                // value from the most recent SetModel.
                Monitor?.UpdateConfig(deviceTitle, config, advancedConfig, DefaultTcpServerPort);
            }
            catch (Exception e)
            {
                Callback?.Warning(e, "Failed to update configuration of LPR monitor");
            }
        }

        public void Terminate()
        {
            try
            {
                Monitor?.Stop(0, true);
            }
            catch (Exception e)
            {
                Callback?.Warning(e, "Failed to terminate LPR monitor");
            }
        }

        protected EventMonitorGeneric CreateEventMonitor(string type)
        {
            // Case-insensitive; empty or null falls back to Draretia.
            if (string.IsNullOrEmpty(type) || string.Compare(type, EventMonitorDraretia.TypeName, true) == 0) return new EventMonitorDraretia("MelteTix");
            if (string.Compare(type, EventMonitorMeltalix.TypeName, true) == 0) return new EventMonitorMeltalix("MelteTix");
            // Any other non-empty name, such as "Other", is rejected here.
            throw new NotSupportedException(string.Format("Type \"{0}\" of VAXALPR Plugin not supported", type));
        }

        protected IOnvifPluginCallBack Callback { get { lock (_lock) { return _callback; } } set { lock (_lock) { _callback = value; } } }
        protected EventMonitorGeneric Monitor { get { lock (_lock) { return _eventMonitor; } }  set { lock(_lock) { _eventMonitor = value; } } }
        protected int? DefaultTcpServerPort { get { lock (_lock) { return _defaultTcpServerPort; } } set { lock (_lock) { _defaultTcpServerPort = value; }} }
        /// <summary>
        /// Guards the three fields behind the properties above. Each property locks only for its
        /// own read or write, not across a whole operation.
        /// </summary>
        protected readonly object _lock = new object();
        protected IOnvifPluginCallBack _callback;
        protected EventMonitorGeneric _eventMonitor = null;
        protected int? _defaultTcpServerPort;
    }
}
