/*
 * Wraps the ONVIF 2.0 imaging service for one device: each public operation checks its arguments
 * for null, then either reuses a cached result or reaches the device through Execute on an
 * ImagingServiceClient20 channel. Settings, move options and imaging options are read through
 * context.GetOrCreate under per-token keys built by CacheId, so repeated reads within one context
 * can share a stored result. Writes go through SetImagingSettingsInternal, which drops the cached
 * settings for that token once the request returns. SetAutoFocusMode and GetAutoFocusMode are thin
 * layers over the same settings read and write.
 */
using System;
using System.Threading;
using CYNOTECManagedDevices.Onvif.Clients;
using Wcf.MessageContracts.Onvif;
using Wcf.MessageContracts.Onvif.Ver20.Imaging;
using ImagingSettings = Wcf.MessageContracts.Onvif.ImagingSettings20;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    internal class ImagingClient20 : Client<ImagingServiceClient20>, IImagingClient
    {
        /// <summary>
        /// Builds cache keys that include the video source token, so each source gets its own
        /// entry; for token "VS1", GetImagingSettings yields
        /// "ImagingClient20.GetImagingSettings(VS1)". The key that stores an entry must match the
        /// key SetImagingSettingsInternal removes.
        /// </summary>
        public static class CacheId
        {
            public static readonly Func<string, string> GetImagingSettings = (string videoSourceToken) => "ImagingClient20.GetImagingSettings(" + videoSourceToken + ")";

            public static readonly Func<string, string> GetMoveOptions = (string videoSourceToken) => "ImagingClient20.GetMoveOptions(" + videoSourceToken + ")";

            public static readonly Func<string, string> GetOptions = (string videoSourceToken) => "ImagingClient20.GetOptions(" + videoSourceToken + ")";
        }

        private static readonly Version Version20 = new Version(2, 0);

        public Version Version => Version20;

        /// <summary>
        /// The null checks run here and again in GetImagingSettingsInternal. The returned settings
        /// may come from the context cache for up to one second after they were fetched.
        /// </summary>
        public ImagingSettings GetImagingSettings(string videoSourceToken, Context context)
        {
            if (videoSourceToken == null)
            {
                throw new ArgumentNullException("videoSourceToken");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            return GetImagingSettingsInternal(videoSourceToken, context);
        }

        public MoveOptions GetMoveOptions(string videoSourceToken, Context context)
        {
            if (videoSourceToken == null)
            {
                throw new ArgumentNullException("videoSourceToken");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // Move options are cached under the token's key with the device-level cache id as the
            // third argument; unlike imaging settings, no expiration is set here.
            return context.GetOrCreate(CacheId.GetMoveOptions(videoSourceToken), delegate
            {
                return Execute((ImagingServiceClient20 channel) =>
                {
                    MoveOptions20 moveOptions = channel.GetMoveOptions(new GetMoveOptionsRequest(videoSourceToken), context.CancellationToken).MoveOptions;
                    // The device returns the 2.0 MoveOptions20 shape, which is converted to the
                    // MoveOptions type callers expect by serializing and deserializing; a missing
                    // element stays null instead of being converted.
                    return moveOptions == null ? null : Helpers.ConvertBySerialization<MoveOptions>(moveOptions);
                }, false);
            }, DeviceOnvif.CacheId.Device());
        }

        public void SetImagingSettings(string videoSourceToken, ImagingSettings imagingSettings, bool forcePersistence, Context context)
        {
            if (videoSourceToken == null)
            {
                throw new ArgumentNullException("videoSourceToken");
            }

            if (imagingSettings == null)
            {
                throw new ArgumentNullException("imagingSettings");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            SetImagingSettingsInternal(videoSourceToken, imagingSettings, forcePersistence, context);
        }

        public void Move(string videoSourceToken, FocusMove focusMove, Context context)
        {
            if (videoSourceToken == null)
            {
                throw new ArgumentNullException("videoSourceToken");
            }

            if (focusMove == null)
            {
                throw new ArgumentNullException("focusMove");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // Moves are not cached and leave the settings cache alone, so a later
            // GetImagingSettings can still return values read before the move.
            Execute((ImagingServiceClient20 channel) => channel.Move(new MoveRequest(videoSourceToken, focusMove), context.CancellationToken), false);
        }

        public void Stop(string videoSourceToken, Context context)
        {
            if (videoSourceToken == null)
            {
                throw new ArgumentNullException("videoSourceToken");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // The stop request is sent with CancellationToken.None, so cancelling the context does
            // not abort it; context is only checked for null.
            Execute((ImagingServiceClient20 channel) => channel.Stop(new StopRequest(videoSourceToken), CancellationToken.None), false);
        }

        public void SetAutoFocusMode(string videoSourceToken, AutoFocusMode autoFocusMode, Context context)
        {
            if (videoSourceToken == null)
            {
                throw new ArgumentNullException("videoSourceToken");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // Only Focus.AutoFocusMode is filled in, every other settings field is left unset in
            // the request, and persistence is not forced.
            ImagingSettings imagingSettings = new ImagingSettings
            {
                Focus = new FocusConfiguration20
                {
                    AutoFocusMode = autoFocusMode
                }
            };
            SetImagingSettingsInternal(videoSourceToken, imagingSettings, forcePersistence: false, context);
        }

        public AutoFocusMode? GetAutoFocusMode(string videoSourceToken, Context context)
        {
            if (videoSourceToken == null)
            {
                throw new ArgumentNullException("videoSourceToken");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            ImagingSettings imagingSettingsInternal = GetImagingSettingsInternal(videoSourceToken, context);
            // Returns null when the device's settings carry no Focus block.
            return imagingSettingsInternal.Focus?.AutoFocusMode;
        }

        public ImagingOptions20 GetOptions(string videoSourceToken, Context context)
        {
            if (videoSourceToken == null)
            {
                throw new ArgumentNullException("videoSourceToken");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // Imaging options are cached per token like move options and returned as the raw 2.0
            // type with no conversion.
            return context.GetOrCreate(CacheId.GetOptions(videoSourceToken), delegate
            {
                return Execute((ImagingServiceClient20 channel) => channel.GetOptions(new GetOptionsRequest(videoSourceToken), context.CancellationToken).ImagingOptions, false);
            }, DeviceOnvif.CacheId.Device());
        }

        private ImagingSettings GetImagingSettingsInternal(string videoSourceToken, Context context)
        {
            if (videoSourceToken == null)
            {
                throw new ArgumentNullException("videoSourceToken");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            return context.GetOrCreate(CacheId.GetImagingSettings(videoSourceToken), delegate
            {
                CacheableResponse<ImagingSettings> result = Execute((ImagingServiceClient20 channel) => channel.GetImagingSettings(new GetImagingSettingsRequest(videoSourceToken), context.CancellationToken).ImagingSettings, false);
                // An absolute expiry one second from now lets rapid repeated reads share one
                // request, while later changes on the device show up soon after.
                result.AbsoluteExpiration = DateTimeOffset.Now.AddSeconds(1.0);
                return result;
            }, DeviceOnvif.CacheId.Device());
        }

        private void SetImagingSettingsInternal(string videoSourceToken, ImagingSettings imagingSettings, bool forcePersistence, Context context)
        {
            if (videoSourceToken == null)
            {
                throw new ArgumentNullException("videoSourceToken");
            }

            if (imagingSettings == null)
            {
                throw new ArgumentNullException("imagingSettings");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            Execute((ImagingServiceClient20 channel) => channel.SetImagingSettings(new SetImagingSettingsRequest(videoSourceToken, imagingSettings, forcePersistence), context.CancellationToken), false);
            // The entry is removed only after the request returns; if the device call throws, the
            // old cached settings remain until their one-second expiry.
            context.RemoveFromCache(CacheId.GetImagingSettings(videoSourceToken));
        }
    }
}
