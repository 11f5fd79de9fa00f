/*
 * Converts ONVIF imaging message-contract objects to and from the Data serialization model, using
 * one extension method per type pair and direction. Settings types are converted both ways: a
 * device reply becomes Data, and Data becomes a request again. Options types, which describe what
 * a device allows, are only turned into Data here. Composite converters such as ToImagingSettings
 * and ToImagingSettings20 call the smaller converters for each nested member, so one call walks
 * the whole tree. Enum converters map members by name and throw ArgumentOutOfRangeException for
 * any value they do not list, which aborts the enclosing conversion.
 */
using System;
using System.Linq;
using Wcf.MessageContracts.Onvif;
using Data = CYNOTECManagedDevices.Serialization.Data;

namespace CYNOTECManagedDevices.Onvif
{
    /// <summary>
    /// Stateless, so every method can be called in any order and from any thread. On the wire an
    /// optional number is a value plus a Specified flag; in Data it is a nullable float. The
    /// settings converters translate between the two with one rule: Specified true keeps the value,
    /// Specified false becomes null, and null becomes 0.0f with Specified false. For example, wire
    /// Level 3 with LevelSpecified false becomes null and comes back as 0.0f, false. The absence
    /// survives a round trip, but the unspecified number does not.
    /// </summary>
    internal static class ImagingHelpers
    {
        /// <summary>
        /// Maps the two members by name. The reverse overload below undoes it, so AUTO and MANUAL
        /// survive a round trip unchanged.
        /// </summary>
        public static Data.AutoFocusMode ToAutoFocusMode(this AutoFocusMode autoFocusMode)
        {
            switch (autoFocusMode)
            {
                case AutoFocusMode.AUTO:
                    return Data.AutoFocusMode.AUTO;
                case AutoFocusMode.MANUAL:
                    return Data.AutoFocusMode.MANUAL;
                default:
                    // Reached by any value outside the listed members, such as an integer cast to
                    // the enum. The exception carries the parameter name and the offending value.
                    throw new ArgumentOutOfRangeException(nameof(autoFocusMode), autoFocusMode, null);
            }
        }

        /// <summary>
        /// Inverse of the overload above, used when Data settings are written back to the wire.
        /// Adding a member to either enum needs a case in both overloads, or the new value throws
        /// here.
        /// </summary>
        public static AutoFocusMode ToAutoFocusMode(this Data.AutoFocusMode autoFocusMode)
        {
            switch (autoFocusMode)
            {
                case Data.AutoFocusMode.AUTO:
                    return AutoFocusMode.AUTO;
                case Data.AutoFocusMode.MANUAL:
                    return AutoFocusMode.MANUAL;
                default:
                    throw new ArgumentOutOfRangeException(nameof(autoFocusMode), autoFocusMode, null);
            }
        }

        /// <summary>
        /// Level is optional and becomes null when LevelSpecified is false. Mode is a plain enum
        /// field and is always converted, so an unmapped mode throws even when Level is absent.
        /// </summary>
        public static Data.BacklightCompensation ToBacklightCompensation(this BacklightCompensation20 backlightCompensation20)
        {
            return new Data.BacklightCompensation
            {
                Level = backlightCompensation20.LevelSpecified ? (float?)backlightCompensation20.Level : null,
                Mode = backlightCompensation20.Mode.ToBacklightCompensationMode()
            };
        }

        /// <summary>
        /// A null Level produces Level 0.0f with LevelSpecified false. A value such as 0.5 produces
        /// 0.5 with LevelSpecified true.
        /// </summary>
        public static BacklightCompensation20 ToBacklightCompensation20(this Data.BacklightCompensation backlightCompensation)
        {
            return new BacklightCompensation20
            {
                Level = backlightCompensation.Level ?? 0.0f,
                LevelSpecified = backlightCompensation.Level != null,
                Mode = backlightCompensation.Mode.ToBacklightCompensationMode()
            };
        }

        /// <summary>
        /// Only OFF and ON are accepted in this direction; any other value throws.
        /// </summary>
        public static Data.BacklightCompensationMode ToBacklightCompensationMode(this BacklightCompensationMode backlightCompensationMode)
        {
            switch (backlightCompensationMode)
            {
                case BacklightCompensationMode.OFF:
                    return Data.BacklightCompensationMode.OFF;
                case BacklightCompensationMode.ON:
                    return Data.BacklightCompensationMode.ON;
                default:
                    throw new ArgumentOutOfRangeException(nameof(backlightCompensationMode), backlightCompensationMode, null);
            }
        }

        public static BacklightCompensationMode ToBacklightCompensationMode(this Data.BacklightCompensationMode backlightCompensationMode)
        {
            switch (backlightCompensationMode)
            {
                case Data.BacklightCompensationMode.ON:
                    return BacklightCompensationMode.ON;
                case Data.BacklightCompensationMode.OFF:
                    return BacklightCompensationMode.OFF;
                default:
                    throw new ArgumentOutOfRangeException(nameof(backlightCompensationMode), backlightCompensationMode, null);
            }
        }

        /// <summary>
        /// The mode list is converted element by element into a new array. A null list stays null
        /// and an empty list stays empty. One unmapped element throws and discards the whole
        /// result.
        /// </summary>
        public static Data.BacklightCompensationOptions ToBacklightCompensationOptions(this BacklightCompensationOptions20 backlightCompensationOptions20)
        {
            return new Data.BacklightCompensationOptions
            {
                Mode = backlightCompensationOptions20.Mode?.Select(x => x.ToBacklightCompensationMode()).ToArray(),
                Level = backlightCompensationOptions20.Level.ToRangeF()
            };
        }

        /// <summary>
        /// Each of the nine optional floats follows the Specified-to-null rule on its own, so a
        /// reply may carry, say, only MinGain and MaxGain and leave the rest null. Priority is an
        /// enum, so it is converted only when PrioritySpecified is true. Window is null-checked,
        /// because a missing rectangle must stay null rather than become an empty one.
        /// </summary>
        public static Data.Exposure ToExposure(this Exposure20 exposure20)
        {
            return new Data.Exposure
            {
                ExposureTime = exposure20.ExposureTimeSpecified ? (float?) exposure20.ExposureTime : null,
                Gain = exposure20.GainSpecified ? (float?) exposure20.Gain : null,
                Iris = exposure20.IrisSpecified ? (float?) exposure20.Iris : null,
                MaxExposureTime = exposure20.MaxExposureTimeSpecified ? (float?) exposure20.MaxExposureTime : null,
                MaxGain = exposure20.MaxGainSpecified ? (float?) exposure20.MaxGain : null,
                MaxIris = exposure20.MaxIrisSpecified ? (float?) exposure20.MaxIris : null,
                MinExposureTime = exposure20.MinExposureTimeSpecified ? (float?) exposure20.MinExposureTime : null,
                MinGain = exposure20.MinGainSpecified ? (float?) exposure20.MinGain : null,
                MinIris = exposure20.MinIrisSpecified ? (float?) exposure20.MinIris : null,
                Mode = exposure20.Mode.ToExposureMode(),
                Priority = exposure20.PrioritySpecified ? (Data.ExposurePriority?) exposure20.Priority.ToExposurePriority() : null,
                Window = exposure20.Window?.ToRectangle()
            };
        }

        /// <summary>
        /// Reverse of ToExposure, with each nullable field split into a value and a Specified flag.
        /// When Priority is null, GetValueOrDefault supplies the enum's zero value. That value
        /// still goes through ToExposurePriority, and PrioritySpecified false marks the field as
        /// absent.
        /// </summary>
        public static Exposure20 ToExposure20(this Data.Exposure exposure)
        {
            return new Exposure20
            {
                ExposureTime = exposure.ExposureTime ?? 0.0f,
                ExposureTimeSpecified = exposure.ExposureTime != null,
                Gain = exposure.Gain ?? 0.0f,
                GainSpecified = exposure.Gain != null,
                Iris = exposure.Iris ?? 0.0f,
                IrisSpecified = exposure.Iris != null,
                MaxExposureTime = exposure.MaxExposureTime ?? 0.0f,
                MaxExposureTimeSpecified = exposure.MaxExposureTime != null,
                MaxGain = exposure.MaxGain ?? 0.0f,
                MaxGainSpecified = exposure.MaxGain != null,
                MaxIris = exposure.MaxIris ?? 0.0f,
                MaxIrisSpecified = exposure.MaxIris != null,
                MinExposureTime = exposure.MinExposureTime ?? 0.0f,
                MinExposureTimeSpecified = exposure.MinExposureTime != null,
                MinGain = exposure.MinGain ?? 0.0f,
                MinGainSpecified = exposure.MinGain != null,
                MinIris = exposure.MinIris ?? 0.0f,
                MinIrisSpecified = exposure.MinIris != null,
                Mode = exposure.Mode.ToExposureMode(),
                Priority = exposure.Priority.GetValueOrDefault().ToExposurePriority(),
                PrioritySpecified = exposure.Priority != null,
                Window = exposure.Window?.ToRectangle()
            };
        }

        /// <summary>
        /// Mode has no Specified flag in either model, so it is always mapped. An unmapped value
        /// throws and fails the whole exposure conversion.
        /// </summary>
        public static Data.ExposureMode ToExposureMode(this ExposureMode exposureMode)
        {
            switch (exposureMode)
            {
                case ExposureMode.AUTO:
                    return Data.ExposureMode.AUTO;
                case ExposureMode.MANUAL:
                    return Data.ExposureMode.MANUAL;
                default:
                    throw new ArgumentOutOfRangeException(nameof(exposureMode), exposureMode, null);
            }
        }

        public static ExposureMode ToExposureMode(this Data.ExposureMode exposureMode)
        {
            switch (exposureMode)
            {
                case Data.ExposureMode.AUTO:
                    return ExposureMode.AUTO;
                case Data.ExposureMode.MANUAL:
                    return ExposureMode.MANUAL;
                default:
                    throw new ArgumentOutOfRangeException(nameof(exposureMode), exposureMode, null);
            }
        }

        /// <summary>
        /// Each range is converted only when present, so a device that reports no Iris ranges
        /// leaves MinIris, MaxIris and Iris null. The Mode and Priority lists are rebuilt as new
        /// arrays through the matching enum converters.
        /// </summary>
        public static Data.ExposureOptions ToExposureOptions(this ExposureOptions20 exposureOptions20)
        {
            return new Data.ExposureOptions
            {
                Mode = exposureOptions20.Mode?.Select(x => x.ToExposureMode()).ToArray(),
                Priority = exposureOptions20.Priority?.Select(x => x.ToExposurePriority()).ToArray(),
                MinExposureTime = exposureOptions20.MinExposureTime?.ToRangeF(),
                MaxExposureTime = exposureOptions20.MaxExposureTime?.ToRangeF(),
                MinGain = exposureOptions20.MinGain?.ToRangeF(),
                MaxGain = exposureOptions20.MaxGain?.ToRangeF(),
                MinIris = exposureOptions20.MinIris?.ToRangeF(),
                MaxIris = exposureOptions20.MaxIris?.ToRangeF(),
                ExposureTime = exposureOptions20.ExposureTime?.ToRangeF(),
                Gain = exposureOptions20.Gain?.ToRangeF(),
                Iris = exposureOptions20.Iris?.ToRangeF()
            };
        }

        /// <summary>
        /// Handles only LowNoise and FrameRate. Anything else throws, including a wire value that
        /// is read while PrioritySpecified is false.
        /// </summary>
        public static Data.ExposurePriority ToExposurePriority(this ExposurePriority exposurePriority)
        {
            switch (exposurePriority)
            {
                case ExposurePriority.LowNoise:
                    return Data.ExposurePriority.LowNoise;
                case ExposurePriority.FrameRate:
                    return Data.ExposurePriority.FrameRate;
                default:
                    throw new ArgumentOutOfRangeException(nameof(exposurePriority), exposurePriority, null);
            }
        }

        /// <summary>
        /// Inverse of the overload above. ToExposure20 also calls it when Priority is null, passing
        /// the Data enum's zero value.
        /// </summary>
        public static ExposurePriority ToExposurePriority(this Data.ExposurePriority exposurePriority)
        {
            switch (exposurePriority)
            {
                case Data.ExposurePriority.LowNoise:
                    return ExposurePriority.LowNoise;
                case Data.ExposurePriority.FrameRate:
                    return ExposurePriority.FrameRate;
                default:
                    throw new ArgumentOutOfRangeException(nameof(exposurePriority), exposurePriority, null);
            }
        }

        /// <summary>
        /// AFMode is copied with ToArray into a new array, so later changes to one object's array
        /// do not reach the other. A null AFMode stays null. The three limits follow the
        /// Specified-to-null rule.
        /// </summary>
        public static Data.FocusConfiguration ToFocusConfiguration(this FocusConfiguration20 focusConfiguration20)
        {
            return new Data.FocusConfiguration
            {
                FarLimit = focusConfiguration20.FarLimitSpecified ? (float?) focusConfiguration20.FarLimit : null,
                NearLimit = focusConfiguration20.NearLimitSpecified ? (float?) focusConfiguration20.NearLimit : null,
                DefaultSpeed = focusConfiguration20.DefaultSpeedSpecified ? (float?) focusConfiguration20.DefaultSpeed : null,
                AFMode = focusConfiguration20.AFMode?.ToArray(),
                AutoFocusMode = focusConfiguration20.AutoFocusMode.ToAutoFocusMode()
            };
        }

        /// <summary>
        /// Mirrors ToFocusConfiguration. The three optional floats become value-and-flag pairs, and
        /// AFMode is again copied into a new array.
        /// </summary>
        public static FocusConfiguration20 ToFocusConfiguration20(this Data.FocusConfiguration focusConfiguration)
        {
            return new FocusConfiguration20
            {
                FarLimit = focusConfiguration.FarLimit ?? 0.0f,
                FarLimitSpecified = focusConfiguration.FarLimit != null,
                NearLimit = focusConfiguration.NearLimit ?? 0.0f,
                NearLimitSpecified = focusConfiguration.NearLimit != null,
                DefaultSpeed = focusConfiguration.DefaultSpeed ?? 0.0f,
                DefaultSpeedSpecified = focusConfiguration.DefaultSpeed != null,
                AFMode = focusConfiguration.AFMode?.ToArray(),
                AutoFocusMode = focusConfiguration.AutoFocusMode.ToAutoFocusMode()
            };
        }

        /// <summary>
        /// AFModes comes from the optional Extension and is assigned as is, without copying or
        /// conversion. A missing Extension leaves it null. The auto-focus mode list goes through
        /// the enum converter, and each range is converted only when present.
        /// </summary>
        public static Data.FocusOptions ToFocusOptions(this FocusOptions20 focusOptions20)
        {
            return new Data.FocusOptions
            {
                AutoFocusModes = focusOptions20.AutoFocusModes?.Select(x => x.ToAutoFocusMode()).ToArray(),
                DefaultSpeed = focusOptions20.DefaultSpeed?.ToRangeF(),
                FarLimit = focusOptions20.FarLimit?.ToRangeF(),
                NearLimit = focusOptions20.NearLimit?.ToRangeF(),
                AFModes = focusOptions20.Extension?.AFModes
            };
        }

        /// <summary>
        /// Mode is always converted. Level is kept only when LevelSpecified is true.
        /// </summary>
        public static Data.ImageStabilization ToImageStabilization(this ImageStabilization imageStabilization)
        {
            return new Data.ImageStabilization
            {
                Mode = imageStabilization.Mode.ToImageStabilizationMode(),
                Level = imageStabilization.LevelSpecified ? (float?)imageStabilization.Level : null,
            };
        }

        /// <summary>
        /// Used by ToImagingSettings20 only when the Data configuration has image stabilization,
        /// since that method skips the extension entirely when the value is null.
        /// </summary>
        public static ImageStabilization ToImageStabilization(this Data.ImageStabilization imageStabilization)
        {
            return new ImageStabilization
            {
                Mode = imageStabilization.Mode.ToImageStabilizationMode(),
                Level = imageStabilization.Level ?? 0.0f,
                LevelSpecified = imageStabilization.Level != null
            };
        }

        /// <summary>
        /// This enum has four members, unlike the two-member modes elsewhere in this class.
        /// Extended must be mapped in both directions, or it throws.
        /// </summary>
        public static Data.ImageStabilizationMode ToImageStabilizationMode(this ImageStabilizationMode imageStabilizationMode)
        {
            switch (imageStabilizationMode)
            {
                case ImageStabilizationMode.OFF:
                    return Data.ImageStabilizationMode.OFF;
                case ImageStabilizationMode.ON:
                    return Data.ImageStabilizationMode.ON;
                case ImageStabilizationMode.AUTO:
                    return Data.ImageStabilizationMode.AUTO;
                case ImageStabilizationMode.Extended:
                    return Data.ImageStabilizationMode.Extended;
                default:
                    throw new ArgumentOutOfRangeException(nameof(imageStabilizationMode), imageStabilizationMode, null);
            }
        }

        public static ImageStabilizationMode ToImageStabilizationMode(this Data.ImageStabilizationMode imageStabilizationMode)
        {
            switch (imageStabilizationMode)
            {
                case Data.ImageStabilizationMode.OFF:
                    return ImageStabilizationMode.OFF;
                case Data.ImageStabilizationMode.ON:
                    return ImageStabilizationMode.ON;
                case Data.ImageStabilizationMode.AUTO:
                    return ImageStabilizationMode.AUTO;
                case Data.ImageStabilizationMode.Extended:
                    return ImageStabilizationMode.Extended;
                default:
                    throw new ArgumentOutOfRangeException(nameof(imageStabilizationMode), imageStabilizationMode, null);
            }
        }

        /// <summary>
        /// Both members are optional: a null mode list or a null level range stays null in the
        /// result.
        /// </summary>
        public static Data.ImageStabilizationOptions ToImageStabilizationOptions(this ImageStabilizationOptions imageStabilizationOptions)
        {
            return new Data.ImageStabilizationOptions
            {
                Mode = imageStabilizationOptions.Mode?.Select(x => x.ToImageStabilizationMode()).ToArray(),
                Level = imageStabilizationOptions.Level?.ToRangeF()
            };
        }

        /// <summary>
        /// Builds the Data options tree by delegating each section to its converter. Every section
        /// is optional, so a device that omits, for example, WideDynamicRange yields null for it.
        /// ImageStabilization sits under Extension on the wire, and the chained null checks give
        /// null if either level is missing.
        /// </summary>
        public static Data.ImagingConfigurationOptions ToImagingOptions(this ImagingOptions20 imagingOptions20)
        {
            return new Data.ImagingConfigurationOptions
            {
                BacklightCompensation = imagingOptions20.BacklightCompensation?.ToBacklightCompensationOptions(),
                Brightness = imagingOptions20.Brightness?.ToRangeF(),
                ColorSaturation = imagingOptions20.ColorSaturation?.ToRangeF(),
                Contrast = imagingOptions20.Contrast?.ToRangeF(),
                Exposure = imagingOptions20.Exposure?.ToExposureOptions(),
                Focus = imagingOptions20.Focus?.ToFocusOptions(),
                IrCutFilterModes = imagingOptions20.IrCutFilterModes?.Select(x => x.ToIrCutFilterMode()).ToArray(),
                Sharpness = imagingOptions20.Sharpness?.ToRangeF(),
                WhiteBalance = imagingOptions20.WhiteBalance?.ToWhiteBalanceOptions(),
                WideDynamicRange = imagingOptions20.WideDynamicRange?.ToWideDynamicRangeOptions(),
                ImageStabilization = imagingOptions20.Extension?.ImageStabilization?.ToImageStabilizationOptions()
            };
        }

        /// <summary>
        /// Brightness, ColorSaturation, Contrast and Sharpness follow the Specified-to-null rule,
        /// and nested sections are converted only when present. IrCutFilter is an enum, so it is
        /// converted only when IrCutFilterSpecified is true; otherwise an unset wire value could
        /// throw. ImageStabilization is lifted from the wire Extension up to a top-level Data
        /// member.
        /// </summary>
        public static Data.ImagingConfiguration ToImagingSettings(this ImagingSettings20 imagingSettings20)
        {
            return new Data.ImagingConfiguration
            {
                BacklightCompensation = imagingSettings20.BacklightCompensation?.ToBacklightCompensation(),
                Brightness = imagingSettings20.BrightnessSpecified ? (float?) imagingSettings20.Brightness : null,
                ColorSaturation = imagingSettings20.ColorSaturationSpecified ? (float?) imagingSettings20.ColorSaturation : null,
                Contrast = imagingSettings20.ContrastSpecified ? (float?) imagingSettings20.Contrast : null,
                Exposure = imagingSettings20.Exposure?.ToExposure(),
                Focus = imagingSettings20.Focus?.ToFocusConfiguration(),
                ImageStabilization = imagingSettings20.Extension?.ImageStabilization?.ToImageStabilization(),
                IrCutFilter = imagingSettings20.IrCutFilterSpecified ? (Data.IrCutFilterMode?)imagingSettings20.IrCutFilter.ToIrCutFilterMode() : null,
                Sharpness = imagingSettings20.SharpnessSpecified ? (float?) imagingSettings20.Sharpness : null,
                WhiteBalance = imagingSettings20.WhiteBalance?.ToWhiteBalance(),
                WideDynamicRange = imagingSettings20.WideDynamicRange?.ToWideDynamicRange(),
            };
        }

        /// <summary>
        /// Reverse of ToImagingSettings. Nested sections are converted only when present, and each
        /// optional float becomes a value-and-flag pair. When IrCutFilter is null, the enum's zero
        /// value is converted through ToIrCutFilterMode and IrCutFilterSpecified is set to false.
        /// </summary>
        public static ImagingSettings20 ToImagingSettings20(this Data.ImagingConfiguration imagingConfiguration)
        {
            // Image stabilization is converted first because it decides whether the wire Extension
            // exists at all.
            var imageStabilization = imagingConfiguration.ImageStabilization?.ToImageStabilization();
            // An extension is created only to hold stabilization. Without it, Extension stays null
            // instead of an empty element.
            var imagingSettingsExtension20 = imageStabilization == null ? null : new ImagingSettingsExtension20 { ImageStabilization = imageStabilization };

            return new ImagingSettings20
            {
                BacklightCompensation = imagingConfiguration.BacklightCompensation?.ToBacklightCompensation20(),
                Brightness = imagingConfiguration.Brightness ?? 0.0f,
                BrightnessSpecified = imagingConfiguration.Brightness != null,
                ColorSaturation = imagingConfiguration.ColorSaturation ?? 0.0f,
                ColorSaturationSpecified = imagingConfiguration.ColorSaturation != null,
                Contrast = imagingConfiguration.Contrast ?? 0.0f,
                ContrastSpecified = imagingConfiguration.Contrast != null,
                Exposure = imagingConfiguration.Exposure?.ToExposure20(),
                Focus = imagingConfiguration.Focus?.ToFocusConfiguration20(),
                IrCutFilter = imagingConfiguration.IrCutFilter.GetValueOrDefault().ToIrCutFilterMode(),
                IrCutFilterSpecified = imagingConfiguration.IrCutFilter != null,
                Sharpness = imagingConfiguration.Sharpness ?? 0.0f,
                SharpnessSpecified = imagingConfiguration.Sharpness != null,
                WhiteBalance = imagingConfiguration.WhiteBalance?.ToWhiteBalance20(),
                WideDynamicRange = imagingConfiguration.WideDynamicRange?.ToWideDynamicRange20(),
                Extension = imagingSettingsExtension20
            };
        }

        /// <summary>
        /// ON, OFF and AUTO are accepted; any other value throws.
        /// </summary>
        public static Data.IrCutFilterMode ToIrCutFilterMode(this IrCutFilterMode irCutFilterMode)
        {
            switch (irCutFilterMode)
            {
                case IrCutFilterMode.ON:
                    return Data.IrCutFilterMode.ON;
                case IrCutFilterMode.OFF:
                    return Data.IrCutFilterMode.OFF;
                case IrCutFilterMode.AUTO:
                    return Data.IrCutFilterMode.AUTO;
                default:
                    throw new ArgumentOutOfRangeException(nameof(irCutFilterMode), irCutFilterMode, null);
            }
        }

        /// <summary>
        /// Inverse of the overload above. ToImagingSettings20 also calls it with the Data enum's
        /// zero value when no filter mode is set.
        /// </summary>
        public static IrCutFilterMode ToIrCutFilterMode(this Data.IrCutFilterMode irCutFilterMode)
        {
            switch (irCutFilterMode)
            {
                case Data.IrCutFilterMode.ON:
                    return IrCutFilterMode.ON;
                case Data.IrCutFilterMode.OFF:
                    return IrCutFilterMode.OFF;
                case Data.IrCutFilterMode.AUTO:
                    return IrCutFilterMode.AUTO;
                default:
                    throw new ArgumentOutOfRangeException(nameof(irCutFilterMode), irCutFilterMode, null);
            }
        }

        /// <summary>
        /// Each of the four edges is optional on its own, so a rectangle may, for example, carry
        /// only top and left, leaving Bottom and Right null. The wire fields use lower-case names.
        /// </summary>
        public static Data.Rectangle ToRectangle(this Wcf.MessageContracts.Onvif.Rectangle rectangle)
        {
            return new Data.Rectangle
            {
                Bottom = rectangle.bottomSpecified ? (float?) rectangle.bottom : null,
                Top = rectangle.topSpecified ? (float?) rectangle.top : null,
                Left = rectangle.leftSpecified ? (float?) rectangle.left : null,
                Right = rectangle.rightSpecified ? (float?) rectangle.right : null
            };
        }

        /// <summary>
        /// A null edge becomes 0.0f with its Specified flag false. The flag, not the 0.0f, tells
        /// the receiver the edge is absent.
        /// </summary>
        public static Rectangle ToRectangle(this Data.Rectangle rectangle)
        {
            return new Rectangle
            {
                bottom = rectangle.Bottom ?? 0.0f,
                bottomSpecified = rectangle.Bottom != null,

                top = rectangle.Top ?? 0.0f,
                topSpecified = rectangle.Top != null,

                left = rectangle.Left ?? 0.0f,
                leftSpecified = rectangle.Left != null,

                right = rectangle.Right ?? 0.0f,
                rightSpecified = rectangle.Right != null
            };
        }

        /// <summary>
        /// CbGain and CrGain are optional and kept only when their Specified flags are true. Mode
        /// is always converted.
        /// </summary>
        public static Data.WhiteBalance ToWhiteBalance(this WhiteBalance20 whiteBalance20)
        {
            return new Data.WhiteBalance
            {
                CbGain = whiteBalance20.CbGainSpecified ? (float?)whiteBalance20.CbGain : null,
                CrGain = whiteBalance20.CrGainSpecified ? (float?)whiteBalance20.CrGain : null,
                Mode = whiteBalance20.Mode.ToWhiteBalanceMode()
            };
        }

        /// <summary>
        /// Splits each gain into a value and a flag. For example, CbGain 1.2 and a null CrGain give
        /// 1.2 with true, and 0.0f with false.
        /// </summary>
        public static WhiteBalance20 ToWhiteBalance20(this Data.WhiteBalance whiteBalance)
        {
            return new WhiteBalance20
            {
                CbGain = whiteBalance.CbGain ?? 0.0f,
                CbGainSpecified = whiteBalance.CbGain != null,
                CrGain = whiteBalance.CrGain ?? 0.0f,
                CrGainSpecified = whiteBalance.CrGain != null,
                Mode = whiteBalance.Mode.ToWhiteBalanceMode()
            };
        }

        /// <summary>
        /// AUTO and MANUAL only; any other value throws and fails the enclosing white balance
        /// conversion.
        /// </summary>
        public static Data.WhiteBalanceMode ToWhiteBalanceMode(this WhiteBalanceMode whiteBalanceMode)
        {
            switch (whiteBalanceMode)
            {
                case WhiteBalanceMode.AUTO:
                    return Data.WhiteBalanceMode.AUTO;
                case WhiteBalanceMode.MANUAL:
                    return Data.WhiteBalanceMode.MANUAL;
                default:
                    throw new ArgumentOutOfRangeException(nameof(whiteBalanceMode), whiteBalanceMode, null);
            }
        }

        public static WhiteBalanceMode ToWhiteBalanceMode(this Data.WhiteBalanceMode whiteBalanceMode)
        {
            switch (whiteBalanceMode)
            {
                case Data.WhiteBalanceMode.AUTO:
                    return WhiteBalanceMode.AUTO;
                case Data.WhiteBalanceMode.MANUAL:
                    return WhiteBalanceMode.MANUAL;
                default:
                    throw new ArgumentOutOfRangeException(nameof(whiteBalanceMode), whiteBalanceMode, null);
            }
        }

        /// <summary>
        /// The YbGain and YrGain ranges are copied under the same names, each only when present.
        /// The mode list becomes a new array through the enum converter.
        /// </summary>
        public static Data.WhiteBalanceOptions ToWhiteBalanceOptions(this WhiteBalanceOptions20 whiteBalanceOptions20)
        {
            return new Data.WhiteBalanceOptions
            {
                Mode = whiteBalanceOptions20.Mode?.Select(x => x.ToWhiteBalanceMode()).ToArray(),
                YbGain = whiteBalanceOptions20.YbGain?.ToRangeF(),
                YrGain = whiteBalanceOptions20.YrGain?.ToRangeF()
            };
        }

        /// <summary>
        /// OFF and ON only. The Data-to-wire overload below handles the same two members.
        /// </summary>
        public static Data.WideDynamicMode ToWideDynamicMode(this WideDynamicMode wideDynamicMode)
        {
            switch (wideDynamicMode)
            {
                case WideDynamicMode.OFF:
                    return Data.WideDynamicMode.OFF;
                case WideDynamicMode.ON:
                    return Data.WideDynamicMode.ON;
                default:
                    throw new ArgumentOutOfRangeException(nameof(wideDynamicMode), wideDynamicMode, null);
            }
        }

        public static WideDynamicMode ToWideDynamicMode(this Data.WideDynamicMode wideDynamicMode)
        {
            switch (wideDynamicMode)
            {
                case Data.WideDynamicMode.OFF:
                    return WideDynamicMode.OFF;
                case Data.WideDynamicMode.ON:
                    return WideDynamicMode.ON;
                default:
                    throw new ArgumentOutOfRangeException(nameof(wideDynamicMode), wideDynamicMode, null);
            }
        }

        /// <summary>
        /// Level follows the Specified-to-null rule, while Mode is always converted.
        /// </summary>
        public static Data.WideDynamicRange ToWideDynamicRange(this WideDynamicRange20 wideDynamicRange20)
        {
            return new Data.WideDynamicRange
            {
                Level = wideDynamicRange20.LevelSpecified ? (float?)wideDynamicRange20.Level : null,
                Mode = wideDynamicRange20.Mode.ToWideDynamicMode()
            };
        }

        /// <summary>
        /// A null Level gives 0.0f with LevelSpecified false, matching every other optional float
        /// in this class.
        /// </summary>
        public static WideDynamicRange20 ToWideDynamicRange20(this Data.WideDynamicRange wideDynamicRange)
        {
            return new WideDynamicRange20
            {
                Level = wideDynamicRange.Level ?? 0.0f,
                LevelSpecified = wideDynamicRange.Level != null,
                Mode = wideDynamicRange.Mode.ToWideDynamicMode()
            };
        }

        /// <summary>
        /// Like the other options converters: a null mode list or level range stays null, and one
        /// unmapped mode throws for the whole call.
        /// </summary>
        public static Data.WideDynamicRangeOptions ToWideDynamicRangeOptions(this WideDynamicRangeOptions20 wideDynamicRangeOptions20)
        {
            return new Data.WideDynamicRangeOptions
            {
                Mode = wideDynamicRangeOptions20.Mode?.Select(x => x.ToWideDynamicMode()).ToArray(),
                Level = wideDynamicRangeOptions20.Level?.ToRangeF()
            };
        }
    }
}
