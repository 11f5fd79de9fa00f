/*
 * Reads and changes imaging settings, focus movement and imaging options of a video source through
 * the version 1.0 Imaging service. Public methods use and return the newer ImagingSettings20,
 * ImagingOptions20 and MoveOptions types, converted from or to the version 1.0 message types by
 * Helpers.ConvertBySerialization. The queries are cached in the context under keys that include
 * the video source token. Every settings read goes through GetImagingSettingsInternal, and every
 * write goes through SetImagingSettingsInternal, which removes the cached settings of that source.
 */
using System;
using System.Threading;
using Wcf.MessageContracts.Onvif;
using Wcf.MessageContracts.Onvif.Ver10.Imaging;
using ImagingOptions20 = Wcf.MessageContracts.Onvif.ImagingOptions20;
using ImagingSettings = Wcf.MessageContracts.Onvif.ImagingSettings;
using ImagingSettings20 = Wcf.MessageContracts.Onvif.ImagingSettings20;
using MoveOptions = Wcf.MessageContracts.Onvif.MoveOptions;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    internal class ImagingClient10 : Client<ImagingServiceClient10>, IImagingClient
    {
        /// <summary>
        /// Cache keys are built from the video source token, so each source gets its own entry; for
        /// example token "VS1" gives "ImagingClient10.GetOptions(VS1)".
        /// </summary>
        public static class CacheId
        {
            public static readonly Func<string, string> GetImagingSettings = videoSourceToken => $"ImagingClient10.GetImagingSettings({videoSourceToken})";
            public static readonly Func<string, string> GetMoveOptions = videoSourceToken => $"ImagingClient10.GetMoveOptions({videoSourceToken})";
            public static readonly Func<string, string> GetOptions = videoSourceToken => $"ImagingClient10.GetOptions({videoSourceToken})";
        }

        private static readonly Version Version10 = new Version(1, 0);

        public Version Version => Version10;

        /// <summary>
        /// Returns the focus move options of a video source, cached per token.
        /// </summary>
        public MoveOptions GetMoveOptions(string videoSourceToken, Context context)
        {
            if (videoSourceToken == null) throw new ArgumentNullException(nameof(videoSourceToken));
            if (context == null) throw new ArgumentNullException(nameof(context));

            return context.GetOrCreate<MoveOptions>(
                CacheId.GetMoveOptions(videoSourceToken),
                () =>
                    Execute(
                        channel => channel.GetMoveOptions(new GetMoveOptionsRequest(videoSourceToken), context.CancellationToken)
                            .MoveOptions), DeviceOnvif.CacheId.Device()
            );
        }

        /// <summary>
        /// Starts a focus move on the given video source with the context's cancellation token.
        /// Nothing is cached or removed.
        /// </summary>
        public void Move(string videoSourceToken, FocusMove focusMove, Context context)
        {
            if (videoSourceToken == null) throw new ArgumentNullException(nameof(videoSourceToken));
            if (focusMove == null) throw new ArgumentNullException(nameof(focusMove));
            if (context == null) throw new ArgumentNullException(nameof(context));

            Execute(
                channel => channel.Move(new MoveRequest(videoSourceToken, focusMove), context.CancellationToken));
        }

        /// <summary>
        /// Uses CancellationToken.None instead of the context's token, so cancelling the context
        /// does not abort the stop request.
        /// </summary>
        public void Stop(string videoSourceToken, Context context)
        {
            if (videoSourceToken == null) throw new ArgumentNullException(nameof(videoSourceToken));
            if (context == null) throw new ArgumentNullException(nameof(context));

            Execute(
                channel => channel.Stop(new StopRequest(videoSourceToken), CancellationToken.None),
                false
            );
        }

        /// <summary>
        /// Builds settings that contain only Focus.AutoFocusMode and writes them without forcing
        /// persistence. The settings cache for this source is then cleared.
        /// </summary>
        public void SetAutoFocusMode(string videoSourceToken, AutoFocusMode autoFocusMode, Context context)
        {
            if (videoSourceToken == null) throw new ArgumentNullException(nameof(videoSourceToken));
            if (context == null) throw new ArgumentNullException(nameof(context));

            var imagingSetting = new ImagingSettings
            {
                Focus = new FocusConfiguration
                {
                    AutoFocusMode = autoFocusMode
                }
            };

            SetImagingSettingsInternal(videoSourceToken, imagingSetting, false, context);
        }

        /// <summary>
        /// Reads the settings through the cached path. The result is null when the settings or
        /// their Focus part are null.
        /// </summary>
        public AutoFocusMode? GetAutoFocusMode(string videoSourceToken, Context context)
        {
            if (videoSourceToken == null) throw new ArgumentNullException(nameof(videoSourceToken));
            if (context == null) throw new ArgumentNullException(nameof(context));
            var imagingSetting = GetImagingSettingsInternal(videoSourceToken, context);
            return imagingSetting?.Focus?.AutoFocusMode;
        }

        public ImagingOptions20 GetOptions(string videoSourceToken, Context context)
        {
            if (videoSourceToken == null) throw new ArgumentNullException(nameof(videoSourceToken));
            if (context == null) throw new ArgumentNullException(nameof(context));

            // The ImagingOptions of the response are converted to ImagingOptions20 inside the
            // factory, so the converted value is what gets cached.
            return context.GetOrCreate(
                CacheId.GetOptions(videoSourceToken),
                () =>
                    Execute(
                        channel => Helpers.ConvertBySerialization<ImagingOptions20>(channel.GetOptions(new GetOptionsRequest(videoSourceToken), context.CancellationToken).ImagingOptions)), DeviceOnvif.CacheId.Device());
        }

        /// <summary>
        /// Converts the version 1.0 settings to ImagingSettings20. A null result from the device
        /// stays null.
        /// </summary>
        public ImagingSettings20 GetImagingSettings(string videoSourceToken, Context context)
        {
            if (videoSourceToken == null) throw new ArgumentNullException(nameof(videoSourceToken));
            if (context == null) throw new ArgumentNullException(nameof(context));

            var imagingSetting = GetImagingSettingsInternal(videoSourceToken, context);
            if (imagingSetting == null)
            {
                return null;
            }

            return Helpers.ConvertBySerialization<ImagingSettings20>(imagingSetting);
        }

        public void SetImagingSettings(string videoSourceToken, ImagingSettings20 imagingSettings, bool forcePersistence, Context context)
        {
            if (videoSourceToken == null) throw new ArgumentNullException(nameof(videoSourceToken));
            if (imagingSettings == null) throw new ArgumentNullException(nameof(imagingSettings));
            if (context == null) throw new ArgumentNullException(nameof(context));

            // Converts the caller's ImagingSettings20 to the version 1.0 type before sending.
            var imagingSetting = Helpers.ConvertBySerialization<ImagingSettings>(imagingSettings);
            SetImagingSettingsInternal(videoSourceToken, imagingSetting, forcePersistence, context);
        }

        /// <summary>
        /// Shared read path for imaging settings, cached per video source token.
        /// </summary>
        private ImagingSettings GetImagingSettingsInternal(string videoSourceToken, Context context)
        {
            if (videoSourceToken == null) throw new ArgumentNullException(nameof(videoSourceToken));
            if (context == null) throw new ArgumentNullException(nameof(context));

            return context.GetOrCreate(
                CacheId.GetImagingSettings(videoSourceToken),
                () =>
                {
                    var result = Execute(
                        channel =>
                            channel.GetImagingSettings(new GetImagingSettingsRequest(videoSourceToken),
                                context.CancellationToken).ImagingSettings);

                    // Stamps the fetched settings with an AbsoluteExpiration one second ahead
                    // before they are returned into the cache.
                    result.AbsoluteExpiration = DateTimeOffset.Now.AddSeconds(1.0);

                    return result;
                }, DeviceOnvif.CacheId.Device());
        }

        private void SetImagingSettingsInternal(string videoSourceToken, ImagingSettings imagingSettings, bool forcePersistence, Context context)
        {
            if (videoSourceToken == null) throw new ArgumentNullException(nameof(videoSourceToken));
            if (imagingSettings == null) throw new ArgumentNullException(nameof(imagingSettings));
            if (context == null) throw new ArgumentNullException(nameof(context));

            Execute(
                channel =>
                    channel.SetImagingSettings(
                        new SetImagingSettingsRequest(videoSourceToken, imagingSettings, forcePersistence),
                        context.CancellationToken));

            // Removes the cached settings of this source only after the set request returns, so
            // the next read fetches the new values.
            context.RemoveFromCache(CacheId.GetImagingSettings(videoSourceToken));
        }
    }
}
