/*
 * Produces PDF or CSV bytes for a report, either from a ReportViewModel or from ReportData turned
 * into one. PDF export hosts a PrintReportView in a MessageOnlyWindow and collects the outcome
 * that the view publishes through PrintCompleted.
 */
using CSM.Controls;
using ManagedReports.Charts;
using System;
using System.Windows;

namespace ManagedReports.Counters
{
    public static class ReportExporting
    {
        /// <summary>
        /// Captures the last PrintCompleted result so the synchronous caller can read it after the
        /// window closes.
        /// </summary>
        private class Context
        {
            public Context( PrintReportView view )
            {
                view.PrintCompleted += OnPrintCompleted;
            }

            public byte[] Data { get; private set; }
            public Exception Exception { get; private set; }

            private void OnPrintCompleted( object sender, PrintCompletedEventArgs e )
            {
                Data = e.Data;
                Exception = e.Exception;
            }
        }

        public static byte[] ExportPdf( ReportViewModel vm )
        {
            var view = new PrintReportView( vm.Title )
            {
                DataContext = vm
            };

            var context = new Context( view );

            var window = new MessageOnlyWindow
            {
                Content = view
            };

            window.Show();
            window.Close();

            // If PrintCompleted never fired between Show and Close, both values stay null and the
            // call ends in InvalidOperationException.
            if ( context.Exception != null )
            {
                throw context.Exception;
            }

            if (context.Data == null)
            {
                throw new InvalidOperationException();
            }
            return context.Data;
        }

        public static byte[] ExportPdf( CYNOTECManagedReports.ReportData data )
        {
            return ExportPdf( new ReportViewModel( data.Counters, data.Configuration, data.StartDate, data.EndDate ) );
        }

        public static byte[] ExportCsv( ReportViewModel vm )
        {
            // Pie reports export the summary table; every other chart type exports the series
            // collection instead.
            if ( vm.ChartType == ChartType.Pie )
            {
                return DataTableToCsvConverter.Convert( vm.Summary.DataSource );
            }

            return CounterSeriesToCsvConverter.Convert( vm.SeriesCollection );
        }

        public static byte[] ExportCsv( CYNOTECManagedReports.ReportData data )
        {
            return ExportCsv( new ReportViewModel( data.Counters, data.Configuration, data.StartDate, data.EndDate ) );
        }
    }
}
