using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using Garvanex.Infrastructure.Tools.Formatters;

namespace Garvanex.Controls
{
    /// <summary>
    /// UI-wide settings: the strings that "[Tag]" placeholders expand to, the default dialog icon and the shared
    /// formatters and comparers.
    /// </summary>
    public static class UiGlobals
    {
        private static readonly Regex TagPattern = new Regex(@"\[[^\[\]]+\]");

        static UiGlobals()
        {
            Strings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            FormaterCollection = new FormatterCollection();
        }

        public static IDictionary<string, string> Strings { get; set; }

        public static Icon DefaultDialogIcon { get; set; }

        public static FormatterCollection FormaterCollection { get; set; }

        public static class Comparers
        {
            public static readonly StringComparer DefaultStringComparer = StringComparer.CurrentCultureIgnoreCase;
        }

        /// <summary>The placeholder for a key: "ProductName" gives "[ProductName]".</summary>
        public static string Tag(string key)
        {
            return "[" + key + "]";
        }

        /// <summary>Replaces each "[Tag]" in the text with its string; unknown tags stay as they are.</summary>
        public static string ToUi(this string text)
        {
            return Expand(text, Strings, 0);
        }

        /// <summary>Expands the placeholders inside the strings themselves, so each value is final.</summary>
        public static void ExpandStrings(IDictionary<string, string> strings)
        {
            foreach (var key in strings.Keys.ToArray())
                strings[key] = Expand(strings[key], strings, 0);
        }

        private static string Expand(string text, IDictionary<string, string> strings, int depth)
        {
            if (string.IsNullOrEmpty(text) || strings == null || depth > 8)
                return text;
            return TagPattern.Replace(text, m => strings.TryGetValue(m.Value, out var value) && value != null ? Expand(value, strings, depth + 1) : m.Value);
        }
    }
}
