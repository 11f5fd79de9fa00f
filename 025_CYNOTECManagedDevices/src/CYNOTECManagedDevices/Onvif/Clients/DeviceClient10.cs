/*
 * Exposes device-level ONVIF operations, most of them read through the caller's Context cache.
 * Each cached getter checks for a Context and then hands GetOrCreate three things: a key from the
 * nested CacheId class, a factory that makes the call, and the device key
 * DeviceOnvif.CacheId.Device(). Most factories return Execute's response, so its chosen expiry
 * travels with the value. Device information, the time offset and the user list set their own
 * expiry instead. The setters call the device without caching and drop any cache entries they make
 * stale.
 */
using System;
using System.ServiceModel.Channels;
using System.Threading;
using WcfMessageContract = Wcf.MessageContracts.Onvif;
using WcfMessage = Wcf.MessageContracts.Onvif.Ver10.Device;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    internal class DeviceClient10 : Client<DeviceServiceClient10>, IDeviceIOClientPart
    {
        /// <summary>
        /// Gets the capabilities of the device.
        /// </summary>
        public WcfMessageContract.Capabilities9 GetCapabilities(Context context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            // All capability categories are requested. Because the factory returns Execute's
            // response, a success is kept for 24 hours and a tolerated failure for 5 minutes, or
            // for 2 hours when the fault is not-supported.
            return context.GetOrCreate(CacheId.GetCapabilities(), () =>
                this.Execute(channel => channel.GetCapabilities(new WcfMessage.GetCapabilitiesRequest(new[] { WcfMessageContract.CapabilityCategory.All }), context.CancellationToken).Capabilities)
                , DeviceOnvif.CacheId.Device());
        }

        /// <summary>
        /// Gets device information.
        /// </summary>
        public DeviceInformation GetDeviceInformation(Context context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            return context.GetOrCreate<DeviceInformation>(CacheId.GetDeviceInformation(), () =>
                GetDeviceInformationInternal(context.CancellationToken)
                , DeviceOnvif.CacheId.Device());

        }

        /// <summary>
        /// Gets the cached difference between the device time and UTC.
        /// </summary>
        public TimeSpan? GetDeviceTimeDifference(Context context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            // This factory does not go through Execute. Its own wrapper fixes a 15-minute expiry
            // whether it produces an offset or null.
            return context.GetOrCreate(CacheId.GetDeviceTimeOffset(), () =>
            GetDeviceTimeOffsetCacheableResult(context.CancellationToken)
            , DeviceOnvif.CacheId.Device());
        }

        /// <summary>
        /// Gets the current device time offset.
        /// </summary>
        public TimeSpan? GetDeviceTimeOffset(CancellationToken cancellationToken)
        {
            try
            {
                // The result is positive when the device clock runs ahead of this machine: a
                // device time of 12:00:05 against a local UTC of 12:00:00 gives +5 seconds. UtcNow
                // is read after the reply arrives, so the round-trip time and the seconds fraction
                // dropped by GetSystemDateAndTime both shift the result.
                var deviceTime = this.GetSystemDateAndTime(cancellationToken);
                return deviceTime - DateTime.UtcNow;
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Cancellation and any failure that Helpers.IsCommunicationException recognizes
                // reach the caller. Every other exception becomes a null offset.
                if (Helpers.IsCommunicationException(ex))
                    throw;

                return default(TimeSpan?);
            }
        }

        public ICacheableValue<TimeSpan?> GetDeviceTimeOffsetCacheableResult(CancellationToken cancellationToken)
        {
            var offset = GetDeviceTimeOffset(cancellationToken);

            // A null offset is also cached for the same 15 minutes, so a device without a usable
            // time is not queried again until the entry expires.
            return new CacheableValue<TimeSpan?>
            {
                Value = offset,
                AbsoluteExpiration = DateTimeOffset.Now.AddMinutes(15)
            };
        }

        /// <summary>
        /// Gets the current network protocols supported by the device.
        /// </summary>
        public WcfMessageContract.NetworkProtocol[] GetNetworkProtocols(Context context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            return context.GetOrCreate(CacheId.GetNetworkProtocols(), () =>
                this.Execute(channel => channel.GetNetworkProtocols(new WcfMessage.GetNetworkProtocolsRequest(), context.CancellationToken).NetworkProtocols)
                , DeviceOnvif.CacheId.Device());
        }

        /// <summary>
        /// Gets a list of all available relay outputs by tokenreference.
        /// </summary>
        public WcfMessageContract.RelayOutput[] GetRelayOutputs(Context context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            // A successful relay list stays cached until SetRelayOutputSettings removes it or
            // Execute's expiry passes.
            return context.GetOrCreate(CacheId.GetRelayOutputs(), () =>
                this.Execute(channel => channel.GetRelayOutputs(new WcfMessage.GetRelayOutputsRequest(), context.CancellationToken).RelayOutputs)
                , DeviceOnvif.CacheId.Device());
        }

        /// <summary>
        /// Returns the capabilities of the device service. 
        /// The result is returned in a typed answer.
        /// </summary>
        public WcfMessageContract.DeviceServiceCapabilities GetServiceCapabilities(Context context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            return context.GetOrCreate(CacheId.GetServiceCapabilities(), () =>
                this.Execute(channel => channel.GetServiceCapabilities(new WcfMessage.GetServiceCapabilitiesRequest(), context.CancellationToken).Capabilities)
            , DeviceOnvif.CacheId.Device());
        }

        /// <summary>
        /// Returns information about services on the device.
        /// </summary>
        public WcfMessageContract.Service[] GetServices(Context context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            //The request message contains a boolean value. 
            //If set to true, the implementation includes capabilities of each service in the device.
            return context.GetOrCreate(CacheId.GetServices(), () =>
                this.Execute(c => c.GetServices(new WcfMessage.GetServicesRequest(true), context.CancellationToken).Service)
            , DeviceOnvif.CacheId.Device());
        }

        public DateTime GetSystemDateAndTime(CancellationToken cancellationToken)
        {
            // Passing required=true makes Execute rethrow any failure, so Value is only read after
            // a successful reply.
            var result = this.Execute(channel => channel.GetSystemDateAndTime(new WcfMessage.GetSystemDateAndTimeRequest(), cancellationToken), true).Value;
            var dateTime = result.SystemDateAndTime.UTCDateTime;

            // Only whole seconds are taken from the reply's date and time fields, and the result
            // is marked as UTC.
            return new DateTime(dateTime.Date.Year, dateTime.Date.Month, dateTime.Date.Day,
                                dateTime.Time.Hour, dateTime.Time.Minute, dateTime.Time.Second,
                                DateTimeKind.Utc);
        }

        public WcfMessageContract.User[] GetUsers(Context context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            return context.GetOrCreate(CacheId.GetUsers(), () =>
            {
                var result = this.Execute(channel => channel.GetUsers(new WcfMessage.GetUsersRequest(),context.CancellationToken).User);
                // Setting the expiry to the current moment replaces Execute's choice. The user
                // list is therefore already at its expiry when it is stored, rather than kept for
                // hours like the other reads.
                result.AbsoluteExpiration = DateTimeOffset.Now;
                return result;
            }
            , DeviceOnvif.CacheId.Device());
        }

        /// <summary>
        /// Reboots the device.
        /// </summary>
        public void SystemReboot(Context context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            // With required=false, a failed reboot request is rethrown only in the cases Execute
            // never tolerates, and any other failure is dropped. If nothing is thrown, the cache
            // entry under the device key is removed afterwards.
            this.Execute(channel => channel.SystemReboot(new WcfMessage.SystemRebootRequest(), context.CancellationToken), false);
            context.RemoveFromCache(DeviceOnvif.CacheId.Device());
        }

        public void SetRelayOutputSettings(WcfMessageContract.RelayOutput relayOutput, Context context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            this.Execute(channel => channel.SetRelayOutputSettings(new WcfMessage.SetRelayOutputSettingsRequest
            {
                Properties = relayOutput.Properties,
                RelayOutputToken = relayOutput.token

            }, context.CancellationToken), false);
            // Only the relay list entry is removed, so the next GetRelayOutputs call fetches the
            // new settings from the device.
            context.RemoveFromCache(CacheId.GetRelayOutputs());
        }

        public void SetRelayOutputState(string relayOutputToken, WcfMessageContract.RelayLogicalState relayLogicalState, Context context)
        {
            if (relayOutputToken == null)
                throw new ArgumentNullException("relayOutputToken");
            if (context == null)
                throw new ArgumentNullException("context");

            // No cache entry is removed after a state change.
            this.Execute(channel => channel.SetRelayOutputState(new WcfMessage.SetRelayOutputStateRequest(relayOutputToken, relayLogicalState), context.CancellationToken), false);
        }

        private ICacheableValue<DeviceInformation> GetDeviceInformationInternal(CancellationToken cancellationToken)
        {
            // With required=false, a tolerated failure returns a response whose Value is
            // unassigned. That unassigned Value becomes a null DeviceInformation below.
            var response = Execute(channel =>
                channel.GetDeviceInformation(new WcfMessage.GetDeviceInformationRequest(), cancellationToken), false);

            var result = response.Value == null
                ? null
                : new DeviceInformation(response.Value.Manufacturer,
                                        response.Value.Model,
                                        response.Value.FirmwareVersion,
                                        response.Value.SerialNumber,
                                        response.Value.HardwareId);

            // DateTimeOffset.MaxValue replaces Execute's expiry, so whatever is produced,
            // including null after a failure, is kept with no time limit.
            return new CacheableValue<DeviceInformation>
            {
                Value = result,
                AbsoluteExpiration = DateTimeOffset.MaxValue
            };
        }

        /// <summary>
        /// Holds the cache keys, one for each cached read. Each key is a delegate that returns a
        /// fixed string naming its method, so repeated calls to the same getter share one entry.
        /// </summary>
        public static class CacheId
        {
            public static readonly Func<string> GetCapabilities = () => "DeviceClient10.GetCapabilities()";
            public static readonly Func<string> GetDeviceInformation = () => "DeviceClient10.GetDeviceInformation()";
            public static readonly Func<string> GetDeviceTimeOffset = () => "DeviceClient10.GetDeviceTimeOffset()";
            public static readonly Func<string> GetNetworkProtocols = () => "DeviceClient10.GetNetworkProtocols()";
            public static readonly Func<string> GetRelayOutputs = () => "DeviceClient10.GetRelayOutputs()";
            public static readonly Func<string> GetServices = () => "DeviceClient10.GetServices()";
            public static readonly Func<string> GetServiceCapabilities = () => "DeviceClient10.GetServiceCapabilities()";
            public static readonly Func<string> GetUsers = () => "DeviceClient10.GetUsers()";
        }
    }
}
