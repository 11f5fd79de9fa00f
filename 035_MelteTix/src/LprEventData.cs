/*
 * Models one plate-recognition event deserialized from JSON with short keys, and turns its raw
 * text and nullable fields into typed values. Time, speed, direction and list flags arrive as text
 * or codes and are converted on demand by the Get and Is methods. Each of these returns null or
 * false when its field is missing or unreadable. GetDump combines raw and converted values into a
 * multi-line text report.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace MelteTix
{
    public class LprEventData
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }
        [JsonProperty(PropertyName = "pl")]
        public string Plate { get; set; }
        [JsonProperty(PropertyName = "tg")]
        public string Tag { get; set; }
        [JsonProperty(PropertyName = "dtu")]
        public string DateTimeUtc { get; set; }
        [JsonProperty(PropertyName = "dtl")]
        public string DateTimeLocal { get; set; }
        [JsonProperty(PropertyName = "pt")]
        public int? ProcessingTime { get; set; }
        [JsonProperty(PropertyName = "cc")]
        public string CountryCode { get; set; }
        [JsonProperty(PropertyName = "cf")]
        public double? Confidence { get; set; }
        [JsonProperty(PropertyName = "l")]
        public double? Left { get; set; }
        [JsonProperty(PropertyName = "t")]
        public double? Top { get; set; }
        [JsonProperty(PropertyName = "r")]
        public double? Right { get; set; }
        [JsonProperty(PropertyName = "b")]
        public double? Bottom { get; set; }
        [JsonProperty(PropertyName = "s")]
        public string Speed { get; set; }
        [JsonProperty(PropertyName = "di")]
        public int? Direction { get; set; }
        [JsonProperty(PropertyName = "ma")]
        public string Make { get; set; }
        [JsonProperty(PropertyName = "mo")]
        public string Model { get; set; }
        [JsonProperty(PropertyName = "co")]
        public string Color { get; set; }
        [JsonProperty(PropertyName = "cl")]
        public string Class { get; set; }
        [JsonProperty(PropertyName = "bl")]
        public string BlackListed { get; set; }
        [JsonProperty(PropertyName = "wl")]
        public string WhiteListed { get; set; }
        [JsonProperty(PropertyName = "nl")]
        public string NotListed { get; set; }

        /// <summary>
        /// Parses DateTimeUtc when utc is true, otherwise DateTimeLocal; missing or unparseable
        /// text gives null. Only the DateTime part of the parsed offset value is returned, so text
        /// carrying +02:00 yields the clock time as written, not shifted to UTC.
        /// </summary>
        public DateTime? GetTimestamp(bool utc)
        {
            DateTimeOffset value;
            if (utc ? DateTimeOffset.TryParse(DateTimeUtc, out value) : DateTimeOffset.TryParse(DateTimeLocal, out value))
                return value.DateTime;
            return null;
        }

        public string GetDirection()
        {
            // A null code becomes -1, which, like any code outside 0 to 3, falls through to null.
            switch (Direction ?? -1)
            {
                case 0:
                    return "Unknown";
                case 1:
                    return "Towards";
                case 2:
                    return "Away";
                case 3:
                    return "Stopped";
            }
            return null;
        }

        public double? GetSpeed()
        {
            if (string.IsNullOrEmpty(Speed)) return null; // value is optional
            // The literal text $speed$ is treated as no value.
            if (Speed == "$speed$") return null;
            double value = -1;
            // TryParse uses the current culture, so "12.5" reads as 12.5 only where the dot is the
            // decimal separator. Unreadable text gives null.
            if (!double.TryParse(Speed, out value)) return null;
            return value;
        }

        public bool IsBlackListed()
        {
            if (string.IsNullOrEmpty(BlackListed)) return false;
            // Only the exact text "1" counts as listed; "0", "true" or empty all give false. The
            // white and not-listed flags follow the same rule.
            return BlackListed == "1";
        }

        public bool IsWhiteListed()
        {
            if (string.IsNullOrEmpty(WhiteListed)) return false;
            return WhiteListed == "1";
        }

        public bool IsNotListed()
        {
            if (string.IsNullOrEmpty(NotListed)) return false;
            return NotListed == "1";
        }

        public bool IsPositionDefined()
        {
            // True only when all four box edges are present; any single missing edge leaves the
            // position undefined.
            return (Left != null && Top != null && Right != null && Bottom != null);
        }

        public string GetDump(string prefix = null)
        {
            var sb = new StringBuilder();
            // Every line gets the optional prefix, so a prefix of two spaces indents the whole
            // report; null adds nothing.
            if (prefix != null) sb.Append(prefix);
            sb.AppendFormat("Plate: {0}\n", Plate);
            if (prefix != null) sb.Append(prefix);
            sb.AppendFormat("Tag: {0}\n", Tag);
            if (prefix != null) sb.Append(prefix);
            sb.AppendFormat("Id: {0}\n", Id);
            if (prefix != null) sb.Append(prefix);
            // The parsed time in round-trip format is shown next to the raw text, so an
            // unparseable value leaves the first part empty.
            sb.AppendFormat("Time (UTC): {0} ({1})\n", GetTimestamp(true)?.ToString("o"), DateTimeUtc);
            if (prefix != null) sb.Append(prefix);
            sb.AppendFormat("Time (Local): {0} ({1})\n", GetTimestamp(false)?.ToString("o"), DateTimeLocal);
            if (prefix != null) sb.Append(prefix);
            sb.AppendFormat("Processing: {0}ms\n", ProcessingTime);
            if (prefix != null) sb.Append(prefix);
            sb.AppendFormat("Country: {0}\n", CountryCode);
            if (prefix != null) sb.Append(prefix);
            sb.AppendFormat("Confidence: {0}\n", Confidence);
            if (prefix != null) sb.Append(prefix);
            sb.AppendFormat("Position: [{0}, {1}], [{2}, {3}]\n", Left, Top, Right, Bottom);
            if (prefix != null) sb.Append(prefix);
            sb.AppendFormat("Speed: {0}\n", Speed);
            if (prefix != null) sb.Append(prefix);
            sb.AppendFormat("Direction: {0}\n", Direction);
            if (prefix != null) sb.Append(prefix);
            sb.AppendFormat("Make: {0}\n", Make);
            if (prefix != null) sb.Append(prefix);
            sb.AppendFormat("Model: {0}\n", Model);
            if (prefix != null) sb.Append(prefix);
            sb.AppendFormat("Color: {0}\n", Color);
            if (prefix != null) sb.Append(prefix);
            sb.AppendFormat("Class: {0}\n", Class);
            if (prefix != null) sb.Append(prefix);
            // The order is white, black, then not-listed, each printed as True or False.
            sb.AppendFormat("Lists: {0}/{1}/{2}\n", IsWhiteListed(), IsBlackListed(), IsNotListed());
            return sb.ToString();
        }
    }
}
