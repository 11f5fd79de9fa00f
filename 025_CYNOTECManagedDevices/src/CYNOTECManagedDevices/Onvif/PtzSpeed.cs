/*
 * Value type for pan, tilt and zoom speeds, with multiplication axis by axis and exact equality.
 * The all-zero default serves as Empty, and an axis counts as specified only when it is non-zero.
 */
using System;

namespace CYNOTECManagedDevices.Onvif
{
    internal struct PtzSpeed : IEquatable<PtzSpeed>
    {
        public static readonly PtzSpeed Empty;

        public double Pan { get; set; }
        public double Tilt { get; set; }
        public double Zoom { get; set; }

        public bool IsEmpty => this == Empty;

        /// <summary>
        /// Multiplies axis by axis, so (0.5, 1, 0) * (2, 0.5, 1) gives (1, 0.5, 0). A zero in
        /// either operand leaves that axis unspecified.
        /// </summary>
        public static PtzSpeed operator *(PtzSpeed a, PtzSpeed b)
        {
            return new PtzSpeed
            {
                Pan = a.Pan * b.Pan,
                Tilt = a.Tilt * b.Tilt,
                Zoom = a.Zoom * b.Zoom
            };
        }

        public bool IsPanSpecified => Pan != 0;
        public bool IsTiltSpecified => Tilt != 0;
        public bool IsZoomSpecified => Zoom != 0;

        /// <summary>
        /// == uses double ==, while Equals uses double.Equals, so NaN parts compare unequal with ==
        /// but equal with Equals. IsEmpty relies on ==.
        /// </summary>
        public static bool operator ==(PtzSpeed a, PtzSpeed b)
        {
            return a.Pan == b.Pan && a.Tilt == b.Tilt && a.Zoom == b.Zoom;
        }

        public static bool operator !=(PtzSpeed a, PtzSpeed b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is PtzSpeed speed && Equals(speed);
        }

        public bool Equals(PtzSpeed other)
        {
            return Pan.Equals(other.Pan) && Tilt.Equals(other.Tilt) && Zoom.Equals(other.Zoom);
        }

        public override int GetHashCode()
        {
            return (Pan.GetHashCode() * 397 ^ Tilt.GetHashCode()) * 397 ^ Zoom.GetHashCode();
        }
    }
}
