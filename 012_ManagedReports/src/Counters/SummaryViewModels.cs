using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ManagedReports.Charts;
using CYNOTECManagedReports.Properties;

namespace ManagedReports.Counters
{
    /// <summary>
    /// The table of a bar or line report: one row per time, in time order, and one column per
    /// series, empty where a series has no value at that time.
    /// </summary>
    public class GenericSummaryViewModel : SummaryViewModel
    {
        public GenericSummaryViewModel(MeasureUnit measureUnit, List<CounterSeries> seriesCollection)
        {
            MeasureUnit = measureUnit;
            DataSource = CreateTable(seriesCollection);
        }

        public static DataTable CreateTable(List<CounterSeries> seriesCollection)
        {
            var tbl = new DataTable();
            tbl.Columns.Add("Time", typeof(DateTime)).Caption = Resources.STR_Time;
            for (var i = 0; i < seriesCollection.Count; ++i)
                tbl.Columns.Add("Series" + i, typeof(int)).Caption = seriesCollection[i].Title;

            // Rows are keyed by where the values are drawn (Time), which a summed series shares with its counters; the row
            // shows the time the interval's first value stands for.
            var intervals = seriesCollection.SelectMany(s => s.Values).GroupBy(v => v.Time).OrderBy(g => g.Key);
            foreach (var interval in intervals)
            {
                var row = tbl.NewRow();
                row[0] = interval.First().ActualTime;
                for (var i = 0; i < seriesCollection.Count; ++i)
                {
                    var value = seriesCollection[i].Values.FirstOrDefault(v => v.Time == interval.Key);
                    if (value != null)
                        row[i + 1] = value.Value;
                }

                tbl.Rows.Add(row);
            }

            return tbl;
        }
    }

    /// <summary>The table of a pie of counters: one row per counter with its value.</summary>
    public class CountersSummaryViewModel : SummaryViewModel
    {
        public CountersSummaryViewModel(MeasureUnit measureUnit, List<CounterSeries> seriesCollection)
        {
            var tbl = new DataTable();
            tbl.Columns.Add("Counter", typeof(string)).Caption = Resources.STR_CounterName;
            tbl.Columns.Add("Value", typeof(int)).Caption = Resources.STR_CounterValue;
            foreach (var series in seriesCollection)
                tbl.Rows.Add(series.Title, series.Value);

            MeasureUnit = measureUnit;
            DataSource = tbl;
        }
    }
}
