/*
 * Builds file dialog filter strings from title and mask pairs, in the form "Title (masks)|masks"
 * with pairs joined by '|'.
 */
using System;
using System.Linq;
using System.Text;
using CSM.Common.Properties;

namespace CSM.Common
{
    public static class DialogFileFilterHelper
    {
        public static readonly string AllFilesTitle = Resources.STR_AllFiles;
        public static readonly string AllFilesMask = "*.*";

        /// <summary>
        /// Takes values as alternating title and mask entries. An odd count, a blank mask, a mask
        /// without a '.', or a mask containing ',' throws ArgumentOutOfRangeException. Example:
        /// ("Text", "*.txt;*.log") gives "Text (*.txt,*.log)|*.txt;*.log".
        /// </summary>
        public static string CreateFilter(params string[] values)
        {
            if ((values.Length % 2) != 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            var result = new StringBuilder();
            for (var i = 0; i < (values.Length / 2); i++)
            {
                if (i > 0)
                {
                    result.Append('|');
                }
                var title = values[i * 2];
                result.Append(title);
                var extensions = values[(i * 2) + 1];
                if (String.IsNullOrWhiteSpace(extensions))
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (!extensions.Contains('.') || extensions.Contains(','))
                {
                    throw new ArgumentOutOfRangeException();
                }
                // The shown part lists the masks with commas, while the part after '|' keeps the
                // ';' separators.
                result.AppendFormat(" ({0})", extensions.Replace(';', ','));
                result.AppendFormat("|{0}", extensions);
            }
            return result.ToString();
        }
    }
}
