/*
 * Implements the device plugin created by ZaldeVikFactory and forwards all VCA work to one
 * MeltalixVcaEventMonitor. SetModel creates the monitor; until then, every call made through
 * Monitor?. is skipped. SetDeviceConfig passes connection settings to UpdateConfig,
 * ActivateChannel starts or stops monitoring for a channel, GetConfigurationData returns the rule
 * definitions, and Terminate stops the monitor. Callback and Monitor are read and written under
 * _lock.
 */
using System.Collections.Generic;
using CYNOTECManagedDevices;
using OnvifPluginHelpers;
using System;

namespace ZaldeVik
{
    public class ZaldeVikDevice : IOnvifDevicePlugin
    {
        protected IOnvifPluginCallBack _callback;

        protected MeltalixVcaEventMonitor _eventMonitor;

        protected IOnvifPluginCallBack Callback
        {
            get 
            { 
                lock (_lock) 
                { 
                    return _callback; 
                } 
            }

            set 
            { 
                lock (_lock) 
                { 
                    _callback = value; 
                } 
            }
        }

        protected MeltalixVcaEventMonitor Monitor
        {
            get
            {
                lock (_lock)
                {
                    return _eventMonitor;
                }
            }
            set
            {
                lock (_lock)
                {
                    _eventMonitor = value;
                }
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the Callback setter in the
        /// constructor can already lock on this object.
        /// </summary>
        protected readonly object _lock = new object();

        public ZaldeVikDevice(IOnvifPluginCallBack callback)
        {
            Callback = callback;
        }

        public void SetModel(Model model)
        {
            // Creates the monitor that all later calls go to, using the ID "ZaldeVik" as its
            // registry key.
            Monitor = CreateEventMonitor();

            Callback?.Info(null, "Event monitor has been created");
        }

        public Services GetServices()
        {
            // Advertises VCA rule definitions as the only configuration it supplies and declines
            // RTSP metadata subscription.
            return new Services { ConfigurationFlags = ConfigurationFlags.VcaRuleDefs, RtspMetadataSubscription = false };
        }

        public void ActivateChannel(int channelId, bool activate)
        {
            try
            {
                // Errors from Start or Stop are logged rather than rethrown, so this method does
                // not throw.
                if (activate)
                    Monitor?.Start(channelId, Callback);
                else
                    Monitor?.Stop(channelId, false, -1);
            }
            catch (Exception ex)
            {
                Callback?.Warning(ex, $"Failed to activate/deactivate LPR monitor");
            }
        }

        public void PushMetadata(int channelId, string data)
        {
        }

        public ConfigurationData GetConfigurationData(int channelId, ConfigurationFlags flags)
        {
            ConfigurationData configurationData = null;

            // Returns null unless VcaRuleDefs is requested, and VcaRuleDefs stays null while no
            // monitor exists.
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
                Monitor?.UpdateConfig(deviceTitle, config, advancedConfig);
            }
            catch (Exception ex)
            {
                Callback?.Warning(ex, $"Failed to update configuration of LPR monitor");
            }
        }

        public void Terminate()
        {
            try
            {
                Monitor?.Stop(0, true, -1);
            }
            catch (Exception ex)
            {
                Callback?.Warning(ex, $"Failed to terminate LPR monitor");
            }
        }

        protected MeltalixVcaEventMonitor CreateEventMonitor()
        {
            return new MeltalixVcaEventMonitor("ZaldeVik");
        }
    }
}
