/*
 * Helpers that fit video encoder settings to what a device reports it supports. Normalize derives
 * a 0..1 quality from the device's absolute quality range. ApplyConfigurationOptions goes the
 * other way: it checks each requested field against the option entry for the configured encoding
 * and clears or replaces anything unsupported. SelectClosestResolution picks the replacement
 * resolution, ResetVideoEncoderConfiguration wipes a configuration when no option applies, and
 * IsVideoEncoderConfigurationMatched compares settings with unset fields acting as wildcards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Data = CYNOTECManagedDevices.Serialization.Data;
using CYNOTECManagedDevices.Serialization;
using CYNOTECManagedDevices.Serialization.Data;

namespace CYNOTECManagedDevices.Onvif
{
    static partial class Helpers
    {
        /// <summary>
        /// Derives one speed magnitude from a range: a range starting at 0 yields its Max,
        /// otherwise the smaller absolute bound is used, so -1..0.5 gives 0.5 and -1..1 gives 1.
        /// </summary>
        internal static float GetSpeedFromRange(this Wcf.MessageContracts.Onvif.FloatRange range)
        {
            return range.Min == 0
                ? range.Max
                : Math.Min(Math.Abs(range.Min), Math.Abs(range.Max));
        }

        /// <summary>
        /// Case-insensitive parse of the names VideoEncodingToMedia2String produces; a null string
        /// matches no type pattern and falls to the default, which returns null.
        /// </summary>
        internal static VideoEncoding? VideoEncodingFromMedia2String(string encoding)
        {
            switch (encoding)
            {
                case string x when x.Equals("JPEG", StringComparison.InvariantCultureIgnoreCase):
                    return VideoEncoding.JPEG;
                case string x when x.Equals("MPV4-ES", StringComparison.InvariantCultureIgnoreCase):
                    return VideoEncoding.MPEG4;
                case string x when x.Equals("H264", StringComparison.InvariantCultureIgnoreCase):
                    return VideoEncoding.H264;
                case string x when x.Equals("H265", StringComparison.InvariantCultureIgnoreCase):
                    return VideoEncoding.H265;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Lazily yields the main stream configuration before the substream one and skips any that
        /// is null, so the sequence can be empty.
        /// </summary>
        internal static IEnumerable<VideoStreamConfiguration> GetVideoStreamConfigurations(this OnvifConfiguration data)
        {
            if (data.MainStreamConfiguration != null)
            {
                yield return data.MainStreamConfiguration;
            }
            if (data.SubStreamConfiguration != null)
            {
                yield return data.SubStreamConfiguration;
            }
        }

        /// <summary>
        /// Fills NormalizedQuality from Quality using the first option entry with the same
        /// encoding; Quality 50 in a 0..100 range gives 0.5. If any input is missing or no entry
        /// matches, NormalizedQuality is left unchanged.
        /// </summary>
        internal static void Normalize(this VideoEncoderConfiguration configuration, IList<VideoEncoderConfigurationOptions> options)
        {
            if (configuration == null)
            {
                return;
            }
            if (options == null)
            {
                return;
            }
            if (configuration.Encoding == null)
            {
                return;
            }

            var configurationOptions = options.FirstOrDefault(x => x.Encoding == configuration.Encoding.Value);
            if (configurationOptions == null)
            {
                return;
            }

            if (configuration.Quality != null)
            {
                if (configurationOptions.QualityRange != null)
                {
                    configuration.NormalizedQuality =
                        ToRelative(configuration.Quality.Value, configurationOptions.QualityRange.Min, configurationOptions.QualityRange.Max);
                }
            }
        }

        /// <summary>
        /// Changes the configuration in place so it only requests what the first option entry for
        /// its encoding allows. A null or unmatched encoding resets every field. options must not
        /// be null, since FirstOrDefault throws on a null source.
        /// </summary>
        public static void ApplyConfigurationOptions(this VideoEncoderConfiguration configuration, IEnumerable<VideoEncoderConfigurationOptions> options)
        {
            if (configuration.Encoding == null)
            {
                ResetVideoEncoderConfiguration(configuration);
                return;
            }

            var configurationOptions = options.FirstOrDefault(x => x.Encoding == configuration.Encoding.Value);
            if (configurationOptions == null)
            {
                ResetVideoEncoderConfiguration(configuration);
                return;
            }

            // A resolution outside the supported list is replaced by the closest one by width;
            // with no list the replacement is null, which clears the resolution.
            if (configuration.Resolution != null)
            {
                if (configurationOptions.Resolutions == null || configurationOptions.Resolutions.All(x => x != configuration.Resolution.Value))
                {
                    configuration.Resolution = SelectClosestResolution(configuration.Resolution.Value, configurationOptions.Resolutions);
                }
            }

            if (configuration.BitrateMode != null)
            {
                if (!configurationOptions.BitrateModes.Contains(configuration.BitrateMode.Value))
                {
                    configuration.BitrateMode = null;
                }
            }

            if (configuration.BitrateLimit != null)
            {
                if (configurationOptions.BitrateLimitRange == null)
                {
                    configuration.BitrateLimit = null;
                }
                else if (!configurationOptions.BitrateLimitRange.Contains(configuration.BitrateLimit.Value))
                {
                    configuration.BitrateLimit = null;
                }
            }
            // Unlike resolution, these discrete values are not moved to the nearest supported one;
            // an unsupported or unlisted value is simply cleared.
            if (configuration.FrameRateLimit != null)
            {
                if (configurationOptions.FrameRateLimits == null || !configurationOptions.FrameRateLimits.Contains(configuration.FrameRateLimit.Value))
                {
                    configuration.FrameRateLimit = null;
                }
            }
            if (configuration.GovLength != null)
            {
                if (configurationOptions.GovLengths == null || !configurationOptions.GovLengths.Contains(configuration.GovLength.Value))
                {
                    configuration.GovLength = null;
                }
            }
            if (configuration.Profile != null)
            {
                if (configurationOptions.Profiles == null || !configurationOptions.Profiles.Contains(configuration.Profile.Value))
                {
                    configuration.Profile = null;
                }
            }

            // Order matters here. A normalized quality inside 0..1 overwrites Quality with its
            // absolute equivalent (0.5 in a 1..9 range gives 5), and the range check below then
            // tests that result. A normalized quality outside 0..1 is cleared, and any existing
            // Quality is checked instead.
            if (configuration.NormalizedQuality != null)
            {
                if (!NormalizedRangeFloat.Contains(configuration.NormalizedQuality.Value))
                {
                    configuration.NormalizedQuality = null;
                }
                else
                {
                    if (configurationOptions.QualityRange != null)
                    {
                        configuration.Quality =
                            ToAbsolute(configuration.NormalizedQuality.Value, configurationOptions.QualityRange.Min, configurationOptions.QualityRange.Max);
                    }
                }
            }

            // Quality, whether set by the caller or by the step above, is cleared when the device
            // reports no quality range or the value lies outside it; NormalizedQuality is left as
            // it is.
            if (configuration.Quality != null)
            {
                if (configurationOptions.QualityRange == null || !configurationOptions.QualityRange.Contains(configuration.Quality.Value))
                {
                    configuration.Quality = null;
                }
            }
        }

        /// <summary>
        /// Clears all nine settable fields, Encoding included, so the configuration requests
        /// nothing specific.
        /// </summary>
        public static void ResetVideoEncoderConfiguration(VideoEncoderConfiguration configuration)
        {
            configuration.Encoding = null;
            configuration.Resolution = null;
            configuration.BitrateMode = null;
            configuration.GovLength = null;
            configuration.Profile = null;
            configuration.Quality = null;
            configuration.NormalizedQuality = null;
            configuration.BitrateLimit = null;
            configuration.FrameRateLimit = null;
        }

        /// <summary>
        /// Compares widths only; heights are ignored. With no candidates the result is null.
        /// Otherwise it is the only candidate, the widest when all are narrower, the narrowest when
        /// all are at least as wide, an exact width match, or whichever neighbour is closer by
        /// ratio.
        /// </summary>
        public static Data.Resolution? SelectClosestResolution(this Data.Resolution resolution, IEnumerable<Data.Resolution> resolutions)
        {
            if (resolutions == null)
            {
                return null;
            }

            var sorted = resolutions.OrderBy(x => x.Width).ToList();
            if (sorted.Count == 0)
            {
                return null;
            }

            if (sorted.Count == 1)
            {
                return sorted.First();
            }

            // FindIndex returns the narrowest candidate at least as wide as the target; candidates
            // of equal width keep their input order because OrderBy is stable.
            var closestIndex = sorted.FindIndex(x => x.Width >= resolution.Width);
            if (closestIndex < 0)
            {
                return sorted.Last();
            }
            var closest = sorted[closestIndex];
            if (closestIndex == 0)
            {
                return closest;
            }
            if (closest.Width == resolution.Width)
            {
                return closest;
            }

            // Both ratios are at least 1 and measure relative distance. For a target width of 1000
            // with 800 and 1280, the ratios are 1.28 against 1.25, so 800 is picked; with 640 and
            // 1280 they are 1.28 against 1.5625, so 1280 is picked. Equal ratios favour the wider
            // candidate.
            var ratio = (double)closest.Width / resolution.Width;
            var prevClosest = sorted[closestIndex - 1];
            var prevRatio = (double)resolution.Width / prevClosest.Width;
            if (prevRatio < ratio)
            {
                return prevClosest;
            }

            return closest;
        }

        /// <summary>
        /// One-sided match: only fields set on the first configuration are compared, so unset
        /// fields act as wildcards and swapping the arguments can change the result.
        /// NormalizedQuality is not compared.
        /// </summary>
        public static bool IsVideoEncoderConfigurationMatched(this VideoEncoderConfiguration configuration, VideoEncoderConfiguration configuration2)
        {
            if (configuration.Encoding is not null && configuration.Encoding != configuration2.Encoding)
            {
                return false;
            }

            if (configuration.Resolution is not null && configuration.Resolution != configuration2.Resolution)
            {
                return false;
            }

            if (configuration.BitrateMode is not null && configuration.BitrateMode != configuration2.BitrateMode)
            {
                return false;
            }

            if (configuration.BitrateLimit is not null && configuration.BitrateLimit != configuration2.BitrateLimit)
            {
                return false;
            }
            if (configuration.FrameRateLimit is not null && configuration.FrameRateLimit != configuration2.FrameRateLimit)
            {
                return false;
            }
            if (configuration.GovLength is not null && configuration.GovLength != configuration2.GovLength)
            {
                return false;
            }
            if (configuration.Profile is not null && configuration.Profile != configuration2.Profile)
            {
                return false;
            }
            if (configuration.Quality is not null && configuration.Quality != configuration2.Quality)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies host, port, user, password and the secure flag, in that constructor order, into
        /// the NetworkConfig this namespace resolves to.
        /// </summary>
        public static NetworkConfig ToNetworkConfig(this CYNOTECManagedDevices.NetworkConfig networkConfig)
        {
            return new NetworkConfig(networkConfig.Host, networkConfig.Port, networkConfig.User,
                networkConfig.Password, networkConfig.SecureConnection);
        }
    }
}
