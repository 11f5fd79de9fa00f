using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using ManagedReports.Counters;
using Xunit;

namespace Tests.Net48.ManagedReports
{
    /// <summary>
    /// The report model (ReportViewModel), the colour parser and the chart helpers use WPF types
    /// that Mono lacks, so only the export rules below run here.
    /// </summary>
    public class CsvExportTests : IDisposable
    {
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;
        private readonly CultureInfo _uiCulture = Thread.CurrentThread.CurrentUICulture;

        public CsvExportTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _culture;
            Thread.CurrentThread.CurrentUICulture = _uiCulture;
        }

        private static string[] Lines(byte[] csv)
        {
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, csv.Take(3));
            return Encoding.UTF8.GetString(csv, 3, csv.Length - 3).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static readonly DateTime T0 = new DateTime(2024, 1, 1, 10, 0, 0);

        [Fact]
        public void DataTable_IsWrittenWithCaptionsAndQuoting()
        {
            var table = new DataTable();
            table.Columns.Add("Counter", typeof(string)).Caption = "Counter name";
            table.Columns.Add("Value", typeof(int)).Caption = "Value";
            table.Rows.Add("Gate, north", 5);
            table.Rows.Add("Say \"hi\"", DBNull.Value);

            Assert.Equal(new[] { "Counter name,Value", "\"Gate, north\",5", "\"Say \"\"hi\"\"\"," }, Lines(DataTableToCsvConverter.Convert(table)));
        }

        [Fact]
        public void CounterSeries_GiveOneLinePerTime_AndAColumnPerSeries()
        {
            var a = new CounterSeries { Title = "In" };
            a.Values.Add(new CounterValue { ActualTime = T0.AddHours(1), Value = 7 });
            a.Values.Add(new CounterValue { ActualTime = T0, Value = 3 });
            var b = new CounterSeries { Title = "Out" };
            b.Values.Add(new CounterValue { ActualTime = T0.AddHours(1), Value = 2 });

            var lines = Lines(CounterSeriesToCsvConverter.Convert(new List<CounterSeries> { a, b }));

            Assert.Equal(3, lines.Length);
            Assert.EndsWith(",In,Out", lines[0]);
            Assert.Equal(T0.ToString("d", CultureInfo.InvariantCulture) + " " + T0.ToString("T", CultureInfo.InvariantCulture) + ",3,", lines[1]);
            Assert.EndsWith(",7,2", lines[2]);
        }

        [Fact]
        public void DayLength_OfTimeFilters()
        {
            Assert.Equal(TimeSpan.FromDays(1), IntervalHelper.GetDayLength(null));
            Assert.Equal(TimeSpan.FromDays(1), IntervalHelper.GetDayLength(Tuple.Create(TimeSpan.FromHours(8), TimeSpan.FromHours(8))));
            Assert.Equal(TimeSpan.FromHours(9), IntervalHelper.GetDayLength(Tuple.Create(TimeSpan.FromHours(8), TimeSpan.FromHours(17))));
            Assert.Equal(TimeSpan.FromHours(2), IntervalHelper.GetDayLength(Tuple.Create(TimeSpan.FromHours(22), TimeSpan.Zero)));
            Assert.Equal(TimeSpan.FromHours(8), IntervalHelper.GetDayLength(Tuple.Create(TimeSpan.FromHours(22), TimeSpan.FromHours(6))));
        }
    }
}
