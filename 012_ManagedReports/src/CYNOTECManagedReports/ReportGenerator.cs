/*
 * Turns ReportData into file bytes, picking PDF or CSV export from the configuration's output type
 * and handing back failures through an out exception instead of throwing. CSV export runs on the
 * calling thread. PDF export runs on a dedicated STA thread that passes its result or error back
 * through a shared CreatePdfReportArgs object, which the caller reads only after joining that
 * thread.
 */
using System;
using System.Threading;
using Ralsavel.Diagnostics;
using ManagedReports.Counters;

namespace CYNOTECManagedReports
{
    public class ReportGenerator
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromMinutes(5);

        public void CreateConsoleBasedReport(string config, out byte[] fileData, out Exception exception)
        {
            fileData = null;
            exception = null;
            // We don't support config-based reports right now
        }

        public void CreateReport(ReportData data, out byte[] fileData, out Exception exception)
        {
            fileData = null;
            exception = null;

            try
            {
                // Any output type other than Pdf or Csv leaves both fileData and exception null.
                switch (data.Configuration.OutputFileType)
                {
                    case OutputFileType.Pdf:
                        fileData = CreatePdfReport(data);
                        break;

                    case OutputFileType.Csv:
                        fileData = CreateCsvReport(data);
                        break;
                }
            }
            catch (Exception e)
            {
                // Errors are traced and returned rather than propagated, including a PDF timeout
                // and an error passed back from the PDF thread.
                Trace.Write(e);
                exception = e;
            }
        }

        private byte[] CreatePdfReport(ReportData data)
        {
            // Avoid creating all the DevExpress UI in the service thread, so run the whole generation in a separate thread
            var args = new CreatePdfReportArgs
            {
                Data = data
            };
            var thread = new Thread(PdfThreadProc);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(args);
            // After a successful Join the args fields are safe to read. If the thread is still
            // running after Timeout, it is aborted and a TimeoutException reaches CreateReport's
            // catch.
            if (!thread.Join(Timeout))
            {
                thread.Abort();
                throw new TimeoutException();
            }

            if (args.Exception != null)
            {
                throw args.Exception;
            }

            return args.Pdf;
        }

        private byte[] CreateCsvReport(ReportData data)
        {
            return ReportExporting.ExportCsv(data);
        }

        private void PdfThreadProc(CreatePdfReportArgs args)
        {
            try
            {
                var dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
                try
                {
                    args.Pdf = ReportExporting.ExportPdf(args.Data);
                }
                finally
                {
                    // Shuts down the dispatcher that CurrentDispatcher created for this thread,
                    // whether or not the export succeeded.
                    dispatcher.InvokeShutdown();
                }

                // A null result with no recorded error becomes an InvalidOperationException, so
                // CreatePdfReport rethrows instead of returning null.
                if(args.Pdf == null && args.Exception == null)
                {
                    throw new InvalidOperationException();
                }
            }
            catch (Exception e)
            {
                args.Exception = e;
            }
        }

        /// <summary>
        /// Object-typed overload that lets the method group match ParameterizedThreadStart in
        /// CreatePdfReport; it only casts and forwards.
        /// </summary>
        [STAThread]
        private void PdfThreadProc(object args)
        {
            PdfThreadProc((CreatePdfReportArgs) args);
        }

        #region CreatePdfReportArgs class

        private class CreatePdfReportArgs
        {
            public ReportData Data;
            public byte[] Pdf;
            public Exception Exception;
        }

        #endregion
    }
}
