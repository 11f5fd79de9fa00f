/*
 * Renders an image into PDF bytes. It places the image, centered and scaled, in a new A4 rich-edit
 * document with half-inch margins, then exports that document with the shared PDF options.
 */
using System;
using System.IO;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit;

namespace ManagedReports.Snapshots
{
    public class ImageToPdfConverter
    {
        // Converts an image into a PDF document.
        public static byte[] Convert(Stream imageStream)
        {
            using(var srv = new RichEditDocumentServer())
            {
                var document = srv.Document;
                RichEditHelper.InitializeDocument(document);

                var paragraph = document.Paragraphs.Append();
                var image = document.Images.Insert(paragraph.Range.Start, DevExpress.XtraRichEdit.API.Native.DocumentImageSource.FromStream(imageStream));
                // Uses the margin-free overload, so the image is fitted to the full column width
                // and then capped at 90% of the printable page height.
                RichEditHelper.ScaleImage(srv, image, 0.9f);
                var props = document.BeginUpdateParagraphs(paragraph.Range);
                props.Alignment = DevExpress.XtraRichEdit.API.Native.ParagraphAlignment.Center;
                document.EndUpdateParagraphs(props);
            
                using(var output = new MemoryStream())
                { 
                    var options = new PdfExportOptions();

                    // Leaves the PDF title null and sets only the producer.
                    PdfOptions.Update(options, null);

                    srv.ExportToPdf(output, options);
                    return output.ToArray();
                }
            }
        }

        public static byte[] Convert(byte[] image)
        {
            // Read-only wrapper that stays open until the stream overload has finished exporting.
            using(var stream = new MemoryStream(image, false))
            {
                return Convert(stream);
            }
        }
    }
}
