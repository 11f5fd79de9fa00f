/*
 * Contract for imaging control of a video source, which each call picks by its token. It covers
 * reading settings, options and focus move options, changing settings or the auto-focus mode, and
 * starting or stopping a focus move. Every call also takes a Context.
 */
using Wcf.MessageContracts.Onvif;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    internal interface IImagingClient
    {
        /// <summary>
        /// The result is nullable, so callers must handle a null mode.
        /// </summary>
        AutoFocusMode? GetAutoFocusMode(string videoSourceToken, Context context);

        ImagingSettings20 GetImagingSettings(string videoSourceToken, Context context);

        MoveOptions GetMoveOptions(string videoSourceToken, Context context);

        ImagingOptions20 GetOptions(string videoSourceToken, Context context);

        void Move(string videoSourceToken, FocusMove focusMove, Context context);

        void SetAutoFocusMode(string videoSourceToken, AutoFocusMode autoFocusMode, Context context);

        void SetImagingSettings(string videoSourceToken, ImagingSettings20 imagingSettings, bool forcePersistence, Context context);

        void Stop(string videoSourceToken, Context context);
    }
}
