/*
 * Linear scaling between an absolute range and the 0..1 range that NormalizedRangeFloat describes:
 * ToRelative maps 5 in 0..10 to 0.5, and ToAbsolute maps 0.5 back to 5.
 */
using System;
using CYNOTECManagedDevices.Serialization.Data;
using Wcf.MessageContracts.Onvif;

namespace CYNOTECManagedDevices.Onvif
{
    static partial class Helpers
    {
        static readonly Range<float> NormalizedRangeFloat = Range<float>.FromValues(0f, 1f);

        static float ToAbsolute(float value, float min, float max)
        {
            return min + ((max - min) * value);
        }

        static float ToRelative(float value, float min, float max)
        {
            return (value - min) / (max - min);
        }
    }
}
