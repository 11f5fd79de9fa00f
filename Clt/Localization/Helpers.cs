/*
 * Builds a case-insensitive map of the client's localized strings. The keys come from the
 * invariant resource set, and each value is read again for the thread's UI culture, so the
 * resource manager's fallback supplies any string a culture lacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Threading;

namespace Clt.Localization
{
    public static class Helpers
    {
        private static readonly ResourceManager Table = new ResourceManager("Clt.Localization.Strings", typeof(Helpers).Assembly);

        /// <summary>The client's localized string table for the thread's UI culture, falling back to the neutral strings.</summary>
        public static IDictionary<string, string> GetTable()
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (DictionaryEntry entry in Table.GetResourceSet(CultureInfo.InvariantCulture, true, true))
            {
                // Resources that aren't strings, such as images, are left out of the table.
                if (entry.Value is string)
                    result[(string)entry.Key] = Table.GetString((string)entry.Key, Thread.CurrentThread.CurrentUICulture);
            }
            return result;
        }
    }
}
