/*
 * Exposes a report summary as a DataTable plus its measure unit for binding. The time variant
 * fills the table with one row per series.
 */
using CSM.Controls.MVVM;
using ManagedReports.Charts;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CYNOTECManagedReports.Properties;

namespace ManagedReports.Counters
{
    public abstract class SummaryViewModel : ViewModel
    {
        public MeasureUnit MeasureUnit { get; protected set; }
        public DataTable DataSource { get; protected set; }

        protected SummaryViewModel()
        {
        }
    }

    public class TimeSummaryViewModel : SummaryViewModel
    {
        public TimeSummaryViewModel( MeasureUnit measureUnit, List<CounterSeries> seriesCollection )
        {
            var tbl = new DataTable();
            tbl.Columns.Add( "Time", typeof( DateTime ) ).Caption = Resources.STR_Time;
            tbl.Columns.Add( "Value", typeof( int ) ).Caption = Resources.STR_Value;

            // Rows are sorted by the time read from each series tag, so the table runs in time
            // order whatever order the series arrive in.
            foreach ( CounterSeries series in seriesCollection.OrderBy( x => ReportViewModel.GetTimeFromSeriesTag( x.Tag ) ) )
            {
                tbl.Rows.Add( new object[] { ReportViewModel.GetTimeFromSeriesTag( series.Tag ), series.Value } );
            }

            MeasureUnit = measureUnit;
            DataSource = tbl;
        }
    }
}
