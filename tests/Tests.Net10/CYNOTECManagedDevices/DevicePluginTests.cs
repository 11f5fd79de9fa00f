/*
 * Checks that device plug-ins turn camera data into DeviceEvents on the recording handler. Three
 * paths are covered: licence plate metadata arriving on the stream transport, a VCA message on the
 * camera's web socket, and a plate pushed over TCP. Each test copies its plug-in into place with
 * DeviceSession.InstallPlugin before it builds the session, because the session constructor
 * creates the DeviceOnvif and starts channel 0. The test then drives the OnvifCameraDevice and
 * reads or polls what the RecordingHandler has received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYNOTECManagedDevices;
using CYNOTECManagedDevices.Serialization;
using OnvifCamera;
using Xunit;

namespace Tests.CYNOTECManagedDevices
{
    /// <summary>
    /// Each device plug-in, loaded by DeviceOnvif from its Plugins folder, turns its camera's data
    /// into device events for the recording server.
    /// </summary>
    public class DevicePluginTests
    {
        /// <summary>
        /// Builds a Model whose DevicePlugins entry is JSON naming one plug-in, so "ZaldeVik" gives
        /// {"Plugins":[{"Name":"ZaldeVik"}]}. Entries in more are copied afterwards, so a
        /// DevicePlugins key among them would replace this value.
        /// </summary>
        private static Model PluginModel(string name, Dictionary<string, string> more = null)
        {
            var model = new Model();
            model.DataDict[DeviceModelFeature.DevicePlugins] = "{\"Plugins\":[{\"Name\":\"" + name + "\"}]}";
            // A null more is treated as no extra entries.
            foreach (var pair in more ?? new Dictionary<string, string>())
                model.DataDict[pair.Key] = pair.Value;
            return model;
        }

        [Fact]
        public void Lpr_metadata_from_the_stream_becomes_a_plate_detection_and_a_list_event()
        {
            DeviceSession.InstallPlugin("021_MilesightLprOnvifPlugin", "MilesightLprOnvifPlugin");
            using var session = new DeviceSession(PluginModel("MilesightLprOnvifPlugin"));

            // The plate box spans -0.5 to 0.5 on both axes, and the plate width is expected as 0.5
            // to three decimals, which is half the span of the given coordinates.
            session.Device.ProcessTransportCustomData(0, OnvifCameraDevice.LprMetadata("1AB2345", "Black", -0.5, -0.5, 0.5, 0.5));

            // No wait is used here, so the event must already be recorded when
            // ProcessTransportCustomData returns; exactly one event with detected objects is
            // expected.
            var events = session.Handler.EventsWhere(e => e.DetectedObjects?.Count > 0);
            var plate = Assert.Single(events).DetectedObjects.Single();
            Assert.Equal("1AB2345", plate.Value);
            Assert.Equal(((int)ObjectClass.LicensePlate).ToString(), plate.ClassId);
            Assert.Equal(0.5, plate.Width, 3);
            var vcaEvent = Assert.Single(events[0].VcaEvents);
            // The key is the plug-in name, a colon, then the event name; the colour "Black" given
            // above leads to the BlackListed event.
            Assert.Equal("MilesightLprOnvifPlugin:BlackListedLicensePlateDetected", vcaEvent.Key);
            Assert.Contains("1AB2345", vcaEvent.Value);
        }

        [Fact]
        public void A_vca_event_on_the_camera_web_socket_becomes_a_rule_event()
        {
            DeviceSession.InstallPlugin("026_ZaldeVik", "ZaldeVik");
            // setUp runs before the camera starts, so the Intrusion rule with its entry "1" =
            // "Fence" already exists when the plug-in connects.
            using var session = new DeviceSession(PluginModel("ZaldeVik"), setUp: camera =>
                camera.VcaRules["Intrusion"] = new Dictionary<string, string> { ["1"] = "Fence" });
            // Waits until the plug-in has connected to the camera's VCA web socket, so the message
            // sent next has a client to reach.
            Assert.True(RecordingHandler.WaitFor(() => session.Camera.VcaClientCount > 0));

            session.Camera.SendVcaMessage("{\"tag\":\"Event\",\"ver\":\"1.0\",\"data\":[{\"BehaviorAlarmInfo\":[{\"Name\":\"Intrusion\",\"Type\":\"Intrusion\"," +
                                          "\"Edge\":\"Rising\",\"UtcTime\":\"2026-01-01T10:00:00Z\",\"OriginUtcTime\":\"2026-01-01T10:00:00Z\",\"Object\":[]}]}],\"frame\":null}");

            Assert.True(RecordingHandler.WaitFor(() => session.Handler.EventsWhere(e => e.VcaEvents?.Count > 0).Any()));
            // The rule event key is plug-in name, rule name and edge, joined by colons.
            Assert.Equal("ZaldeVik:Intrusion:Rising", session.Handler.EventsWhere(e => e.VcaEvents?.Count > 0)[0].VcaEvents[0].Key);
            // The rule definitions should include this key, with a title that contains the "Fence"
            // name set up on the camera.
            var rules = session.Device.GetConfigurationData(0, ConfigurationFlags.MessageHandlers | ConfigurationFlags.VcaRuleDefs).VcaRuleDefs;
            Assert.Contains(rules, r => r.Id == "ZaldeVik:Intrusion:Rising" && r.Title.Contains("Fence"));
        }

        [Fact]
        public void A_plate_pushed_over_tcp_becomes_a_detection_after_the_notifier_is_set_up()
        {
            DeviceSession.InstallPlugin("035_MelteTix", "MelteTix");
            // The camera's TCP notifier uses this free port and starts disabled in the
            // configuration set below.
            int pushPort = SoapServer.FreePort();
            using var session = new DeviceSession(PluginModel("MelteTix", new Dictionary<string, string> { [DeviceModelFeature.DeviceMelteTix] = "{\"Type\":\"Draretia\"}" }),
                setUp: camera => camera.LprConfiguration = "{\"notificators\":{\"tcpserver\":{\"enabled\":false,\"port\":" + pushPort + ",\"template\":\"\"}}}");

            // The plug-in rewrites the camera's notifier to push events in its template, then connects.
            Assert.True(RecordingHandler.WaitFor(() => session.Camera.LprClientCount > 0));
            // Enabled now, although setUp wrote "enabled":false, so the plug-in has rewritten the
            // camera's LPR configuration.
            Assert.Contains("\"enabled\":true", session.Camera.LprConfiguration);

            // The colour "white" leads to the WhiteListed event checked below.
            session.Camera.RaisePlateEvent("5T81234", "white");

            Assert.True(RecordingHandler.WaitFor(() => session.Handler.EventsWhere(e => e.VcaEvents?.Count > 0).Any()));
            var events = session.Handler.EventsWhere(e => e.VcaEvents?.Count > 0)[0];
            Assert.Equal("MelteTix:WhiteListedLicensePlateDetected", events.VcaEvents[0].Key);
            Assert.Equal("5T81234", events.DetectedObjects.Single().Value);
        }
    }
}
