/*
 * Defines the event record used by the service and the factory that creates service instances. The
 * factory's static constructor runs before its first use. It attaches an unhandled-exception
 * logger to the app domain, then loads the logging settings from the registry and rebuilds the
 * logging configuration so they take effect.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Xml.Serialization;
using NLog;

namespace ActiveGuard.Service
{
    public class ServiceEvent
    {
        public DateTime Time { get; set; }
        public int ChannelId { get; set; }
        public string[] Events { get; set; }
        public string EventData { get; set; }
    }

    public static class ServiceFactory
    {
        private static readonly Logger Logger;
        
        static ServiceFactory()
        {
            Logger = LogManager.GetCurrentClassLogger();
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // The load must come before the refresh, because the refresh reads the properties that
            // the load sets.
            Logging.LoadSettingsFromRegistry();
            Logging.RefreshConfiguration();
        }

        public static IActiveGuardService CreateActiveGuardService(ActiveGuardServiceConfig config, IActiveGuardServiceHandler handler)
        {
            return new ActiveGuardService(config, handler);
        }
        
        /// <summary>
        /// Any failure while logging is swallowed, so this handler never throws.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                Logger.Error(e.ExceptionObject);
            }
            catch
            {
            }
        }
    }
}
