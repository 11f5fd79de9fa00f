/*
 * Sets the title and producer metadata of exported PDFs, where the producer is the OEM name and
 * product version joined by a space. The CompositeLink and PdfExportOptions overloads each fetch
 * their DocumentOptions and delegate to the first overload.
 */
using System;
using CSM.Shared.Helpers;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;

namespace ManagedReports
{
    public class PdfOptions
    {
        public static void Update(PdfDocumentOptions options, string title)
        {
            options.Title = title;
            options.Producer = String.Format("{0} {1}", ProductInformation.OemName, ProductInformation.ProductVersion);
        }

        public static void Update(CompositeLink link, string title)
        {
            var options = link.PrintingSystem.ExportOptions.Pdf;
            Update(options.DocumentOptions, title);
        }

        public static void Update(PdfExportOptions options, string title = null)
        {
            Update(options.DocumentOptions, title);
        }
    }
}
