/*
 * Bundles per-device ONVIF client settings: authentication mode, cache and pull-point switches, a
 * version preference and a message limit. The factory methods build it from a device configuration
 * or from fixed presets, and GetLogText renders every setting on one line.
 */
using CYNOTECManagedDevices.Serialization.Data;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    internal class OnvifClientOptions
    {
        #region Public Properties

        public AuthentificationOptions AuthentificationOptions { get; set; } = AuthentificationOptions.Digest;

        public bool DisableCache { get; set; }

        public bool PreferVersion1Services { get; set; }

        /// <summary>
        /// 20 is also the fallback CreateClientOptions uses when the configuration gives no value.
        /// </summary>
        public int PullMessageLimit { get; set; } = 20;

        public bool DisablePullPointSubscription { get; set; }

        #endregion // Public Properties

        #region Public Methods and Operators

        public string GetLogText()
        {
            return
                $"Auth={AuthentificationOptions}, " +
                $"DisableCache={DisableCache}, " +
                $"PreferV1={PreferVersion1Services}, " +
                $"PullMessageLimit={PullMessageLimit}, " +
                $"DisablePullPoint={DisablePullPointSubscription}";
        }

        public static OnvifClientOptions CreateClientOptions(DeviceOnvifConfiguration deviceOnvifConfiguration)
        {
            // Digest only when a configuration exists and UseLegacyAuthentication is explicitly
            // false; a null configuration gives Wss, unlike the property default and
            // CreateDefaultClientOptions, which give Digest.
            return new OnvifClientOptions
            {
                AuthentificationOptions = deviceOnvifConfiguration?.UseLegacyAuthentication is false
                                              ? AuthentificationOptions.Digest
                                              : AuthentificationOptions.Wss,
                DisableCache = deviceOnvifConfiguration?.DisableCache ?? false,
                PreferVersion1Services = deviceOnvifConfiguration?.PreferVersion1Services ?? false,
                PullMessageLimit = deviceOnvifConfiguration?.PullMessageLimit ?? 20,
                DisablePullPointSubscription = deviceOnvifConfiguration?.DisablePullPointSubscription ?? false
            };
        }

        public static OnvifClientOptions CreateDefaultClientOptions()
        {
            // Same as a bare new instance, but the intent is stated.
            return new OnvifClientOptions { AuthentificationOptions = AuthentificationOptions.Digest };
        }

        public static OnvifClientOptions CreateLegacyClientOptions()
        {
            // Every other setting keeps its default, so only the authentication mode differs.
            return new OnvifClientOptions { AuthentificationOptions = AuthentificationOptions.Wss };
        }

        #endregion // Public Methods and Operators
    }
}
