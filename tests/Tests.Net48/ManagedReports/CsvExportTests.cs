/*
 * Checks the CSV exports of the managed reports and some rules of the report model. It covers
 * DataTable and counter series conversion, reports filtered by weekday and time, pie and summed
 * bar reports, the hour filter of line reports and the day length of time filters. The constructor
 * sets invariant cultures and Dispose restores the thread's previous ones, so dates and numbers
 * format the same way in each test. Lines checks the three-byte prefix each export starts with,
 * decodes the rest as UTF-8 and splits it into non-empty lines.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Clt.VcaCounters;
using CYNOTECManagedReports;
using ManagedReports.Charts;
using ManagedReports.Counters;
using Xunit;

namespace Tests.Net48.ManagedReports
{
    /// <summary>
    /// The report model runs on the PresentationCore stand-in (Mono has no WPF); the chart views
    /// and helpers do not run here.
    /// </summary>
    public class CsvExportTests : IDisposable
    {
        /// <summary>
        /// Captured before the constructor changes them, because field initializers run first.
        /// </summary>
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
            // RemoveEmptyEntries drops the empty piece that a trailing newline would leave.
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

            // Headers use captions rather than column names. A comma forces quoting, quotes inside
            // a field are doubled, and DBNull becomes an empty field.
            Assert.Equal(new[] { "Counter name,Value", "\"Gate, north\",5", "\"Say \"\"hi\"\"\"," }, Lines(DataTableToCsvConverter.Convert(table)));
        }

        [Fact]
        public void CounterSeries_GiveOneLinePerTime_AndAColumnPerSeries()
        {
            var a = new CounterSeries { Title = "In" };
            a.Values.Add(new CounterValue { Time = T0.AddHours(1), ActualTime = T0.AddHours(1), Value = 7 });
            a.Values.Add(new CounterValue { Time = T0, ActualTime = T0, Value = 3 });
            var b = new CounterSeries { Title = "Out" };
            b.Values.Add(new CounterValue { Time = T0.AddHours(1), ActualTime = T0.AddHours(1), Value = 2 });

            // Series a lists its values out of time order, and b has no value at T0.
            var lines = Lines(CounterSeriesToCsvConverter.Convert(new List<CounterSeries> { a, b }));

            Assert.Equal(3, lines.Length);
            Assert.EndsWith(",In,Out", lines[0]);
            // The T0 row comes first, and b's missing value leaves the last column empty.
            Assert.Equal(T0.ToString("d", CultureInfo.InvariantCulture) + " " + T0.ToString("T", CultureInfo.InvariantCulture) + ",3,", lines[1]);
            // The hour after T0 has both values: 7 from In and 2 from Out.
            Assert.EndsWith(",7,2", lines[2]);
        }

        /// <summary>A counter with one value an hour from T0.</summary>
        private static Counter HourlyCounter(string name, params int[] values)
        {
            var counter = new Counter { Name = name };
            for (var i = 0; i < values.Length; ++i)
                counter.Values.Add(new Value { Interval = i, IntervalTime = T0.AddHours(i), EndValue = values[i] });
            return counter;
        }

        private static ReportViewModel Report(ReportConfiguration configuration, params Counter[] counters)
        {
            // Every report is hourly and covers only T0's day.
            configuration.MeasureUnit = MeasureUnit.Hour;
            return new ReportViewModel(counters.ToList(), configuration, T0.Date, T0.Date);
        }

        [Fact]
        public void Report_WithAWeekdayAndTimeFilter_IsExported()
        {
            var vm = Report(new ReportConfiguration
            {
                ReportType = ReportType.Lines,
                Days = new HashSet<DayOfWeek> { DayOfWeek.Tuesday, DayOfWeek.Monday },
                TimeInterval = Tuple.Create(TimeSpan.FromHours(8), TimeSpan.FromHours(18))
            }, HourlyCounter("In", 3, 7));

            // Monday is listed before Tuesday, although Tuesday was added first.
            Assert.Equal("Days: Monday, Tuesday\nTime filter: 08:00 - 18:00", vm.Description);
            // Values taken at 10:00 and 11:00 are labelled 11:00 and 12:00 here, one hour later
            // than in the pie export below.
            Assert.Equal(new[] { "Time,In", "01/01/2024 11:00:00,3", "01/01/2024 12:00:00,7" }, Lines(ReportExporting.ExportCsv(vm)));
        }

        [Fact]
        public void HourlyReports_KeepTheirHourFilter()
        {
            var filter = Tuple.Create(TimeSpan.FromHours(8), TimeSpan.FromHours(18));
            var lines = Report(new ReportConfiguration { ReportType = ReportType.Lines, TimeInterval = filter }, HourlyCounter("In", 3, 7));
            var bars = Report(new ReportConfiguration { ReportType = ReportType.Bars, TimeInterval = filter }, HourlyCounter("In", 3, 7));

            // A line report moves the 08:00-18:00 filter one hour later to 09:00-19:00, while the
            // bar report keeps it as given.
            Assert.Equal(Tuple.Create(TimeSpan.FromHours(9), TimeSpan.FromHours(19)), lines.Configuration.TimeInterval);
            Assert.Equal(filter, bars.Configuration.TimeInterval);
        }

        [Fact]
        public void PieByTime_IsExportedWithOneRowPerHour()
        {
            var vm = Report(new ReportConfiguration { ReportType = ReportType.Pie, GroupingMode = GroupingMode.ByTime },
                            HourlyCounter("In", 3, 7), HourlyCounter("Out", 4, 1));

            Assert.Equal("Counters: In, Out", vm.Description);
            // Grouping by time sums the counters for each hour: 3 + 4 = 7 at 10:00 and 7 + 1 = 8
            // at 11:00.
            Assert.Equal(new[] { "Time,Value", "01/01/2024 10:00:00,7", "01/01/2024 11:00:00,8" }, Lines(ReportExporting.ExportCsv(vm)));
        }

        [Fact]
        public void SummedBars_HaveOneSummaryRowPerInterval()
        {
            var vm = Report(new ReportConfiguration { ReportType = ReportType.Bars, Sum = true },
                            HourlyCounter("In", 3, 7), HourlyCounter("Out", 4, 1));

            var rows = vm.Summary.DataSource.Rows.Cast<DataRow>().Select(r => r.ItemArray).ToList();
            // Each row holds the interval time, then one column per counter, then their sum: 3, 4,
            // 7 and then 7, 1, 8.
            Assert.Equal(new[] { new object[] { T0, 3, 4, 7 }, new object[] { T0.AddHours(1), 7, 1, 8 } }, rows);
        }

        [Fact]
        public void DayLength_OfTimeFilters()
        {
            // No filter, or equal start and end, means a full day, and 8 to 17 gives 9 hours. An
            // end before the start wraps past midnight, so 22 to 0 gives 2 hours and 22 to 6 gives
            // 8.
            Assert.Equal(TimeSpan.FromDays(1), IntervalHelper.GetDayLength(null));
            Assert.Equal(TimeSpan.FromDays(1), IntervalHelper.GetDayLength(Tuple.Create(TimeSpan.FromHours(8), TimeSpan.FromHours(8))));
            Assert.Equal(TimeSpan.FromHours(9), IntervalHelper.GetDayLength(Tuple.Create(TimeSpan.FromHours(8), TimeSpan.FromHours(17))));
            Assert.Equal(TimeSpan.FromHours(2), IntervalHelper.GetDayLength(Tuple.Create(TimeSpan.FromHours(22), TimeSpan.Zero)));
            Assert.Equal(TimeSpan.FromHours(8), IntervalHelper.GetDayLength(Tuple.Create(TimeSpan.FromHours(22), TimeSpan.FromHours(6))));
        }
    }
}
