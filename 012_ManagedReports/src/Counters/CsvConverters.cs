using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ManagedReports.Counters
{
    /// <summary>
    /// A table as CSV text in UTF-8 (with a byte order mark, for spreadsheets): a header line of the
    /// column captions, then one line per row. Values are written in the current culture; a value
    /// holding the separator, a quote or a line break is quoted.
    /// </summary>
    public static class DataTableToCsvConverter
    {
        private const string Separator = ",";

        public static byte[] Convert(DataTable table)
        {
            var csv = new StringBuilder();
            csv.AppendLine(string.Join(Separator, table.Columns.Cast<DataColumn>().Select(c => Escape(c.Caption))));
            foreach (DataRow row in table.Rows)
                csv.AppendLine(string.Join(Separator, row.ItemArray.Select(v => Escape(Format(v)))));

            var encoding = new UTF8Encoding(true);
            return encoding.GetPreamble().Concat(encoding.GetBytes(csv.ToString())).ToArray();
        }

        private static string Format(object value)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    return string.Empty;
                case DateTime time:
                    return time.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " +
                                         CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern, CultureInfo.CurrentCulture);
                default:
                    return System.Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }

        private static string Escape(string value)
        {
            if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }

    /// <summary>Counter series as CSV: the table of GenericSummaryViewModel.</summary>
    public static class CounterSeriesToCsvConverter
    {
        public static byte[] Convert(List<CounterSeries> seriesCollection)
        {
            return DataTableToCsvConverter.Convert(GenericSummaryViewModel.CreateTable(seriesCollection));
        }
    }
}
