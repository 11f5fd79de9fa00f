/*
 * Parses and builds data URIs of the form data:<type>,<data>, mapping the type text to a
 * DataUriType through a fixed table. The data part is kept as text and is not decoded.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CSM.Common.Extensions;

namespace CSM.Common
{
    /// <summary>
    /// Represents simple Data URI https://en.wikipedia.org/wiki/Data_URI_scheme
    /// </summary>
    public class DataUri
    {
        private const string DataUriPrefix = "data:";

        private static readonly Dictionary<string, DataUriType> KnowDataTypes = new Dictionary<string, DataUriType>
        {
            { "image/png;base64", DataUriType.ImagePngBase64 },
            { "image/jpg;base64", DataUriType.ImageJpegBase64 },
            { "image/jpeg;base64", DataUriType.ImageJpegBase64 },
            { "identifier/garvanex_icon;text", DataUriType.IdentifierGarvanexIconText }
        };

        public DataUri()
        {
        }

        public DataUri(string uri)
        {
            SetUri(uri);
        }

        public DataUri(DataUriType type, string data)
        {
            Type = type;
            Data = data;
        }

        public DataUriType Type { get; set; }
        public string Data { get; set; }

        public bool TrySetUri(string uri)
        {
            // The prefix check is case-sensitive, and a null uri throws.
            if (!uri.StartsWith(DataUriPrefix))
                return false;

            uri = uri.Remove(0, DataUriPrefix.Length);
            // Splits at the first comma, so later commas stay in the data; an empty type or data
            // part fails.
            var splitter = uri.IndexOf(',');
            if (splitter < 0)
                return false;

            var dataTypeStr = uri.Substring(0, splitter).ToLower();
            var data = uri.Substring(splitter + 1);

            if (string.IsNullOrEmpty(dataTypeStr) || string.IsNullOrEmpty(data))
                return false;

            // The type text is lower-cased first, and an unknown type still succeeds with Type
            // Unknown. Example: data:Image/PNG;base64,AAAA gives ImagePngBase64 and AAAA.
            Type = KnowDataTypes.GetOrDefault(dataTypeStr, DataUriType.Unknown);
            Data = data;

            return true;
        }

        public void SetUri(string uri)
        {
            if (!TrySetUri(uri))
                throw new InvalidDataException(@"Invalid ""uri"" data uri format");
        }

        public string GetUri()
        {
            // Unknown types produce an empty string, so their data is not written out.
            if (Type == DataUriType.Unknown)
                return string.Empty;

            // When two keys share a type, as the two JPEG keys do, the first one enumerated is
            // written.
            var typeStr = KnowDataTypes.First(p => p.Value == Type).Key;
            return DataUriPrefix + typeStr + "," + Data;
        }

        public override string ToString()
        {
            return GetUri();
        }

        public static implicit operator string(DataUri dataUri)
        {
            return dataUri.ToString();
        }
    }
}
