/*
 * Parses a colour string into a WPF Color, first as hex digits and then as a property name of the
 * Colors class, returning false rather than throwing for text that neither form accepts.
 */
using System.Globalization;
using System.Windows.Media;

namespace Clt.Serialization.ExternalServices
{
    /// <summary>
    /// Colours as external services write them: "#RRGGBB" or "#AARRGGBB" (the '#' may be left out),
    /// or a named colour such as "Red".
    /// </summary>
    public static class ExternalServiceColorParser
    {
        public static bool TryParse(string text, out Color color)
        {
            color = default(Color);
            if (string.IsNullOrWhiteSpace(text))
                return false;

            var hex = text.Trim().TrimStart('#');
            if ((hex.Length == 6 || hex.Length == 8) && uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
            {
                // Six digits carry no alpha, so the colour is made opaque: "FF8000" gives A=FF,
                // R=FF, G=80, B=00.
                var alpha = hex.Length == 8 ? (byte)(value >> 24) : (byte)0xFF;
                color = Color.FromArgb(alpha, (byte)(value >> 16), (byte)(value >> 8), (byte)value);
                return true;
            }

            // The lookup ignores case, so "red" matches Colors.Red.
            var property = typeof(Colors).GetProperty(text.Trim(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.IgnoreCase);
            if (property == null)
                return false;

            color = (Color)property.GetValue(null);
            return true;
        }
    }
}
