/*
 * Prepares rich-edit documents and sizes inline images within them. InitializeDocument switches
 * the document to inches, A4 paper and half-inch margins on the first section, and ScaleImage
 * later reads those page and margin values for its height cap. ScaleImage first fits an image's
 * width to its enclosing layout cell or column, then shrinks it proportionally if it is too tall.
 */
using System;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using System.Windows;
using DevExpress.XtraRichEdit.API.Layout;

namespace ManagedReports.Snapshots
{
    public static class RichEditHelper
    {
        public static void InitializeDocument(Document doc)
        {
            doc.Unit = global::DevExpress.Office.DocumentUnit.Inch;
            var s = doc.Sections[0];
            s.Page.PaperKind = global::DevExpress.Drawing.Printing.DXPaperKind.A4;
            s.Margins.Top = 0.5f;
            s.Margins.Left = 0.5f;
            s.Margins.Right = 0.5f;
            s.Margins.Bottom = 0.5f;
        }

        public static void ScaleImage(RichEditDocumentServer srv, DocumentImage image, Thickness margins, float maxHeightFactor = 0.33f)
        {
            // Get layout information about the image (to get its width in the layout).
            var imageLayout = srv.DocumentLayout.GetElement<InlineDrawingObjectBox>(image.Range.Start);
            // The image is fitted to its table cell if it sits in one, otherwise to its layout
            // column.
            RangedLayoutElementBase parentLayoutElement = imageLayout.GetParentByType<LayoutTableCell>();
            if (parentLayoutElement == null)
            {
                parentLayoutElement = imageLayout.GetParentByType<LayoutColumn>();
            }
            var imageSizeInLayout = imageLayout.GetRelativeBounds(parentLayoutElement);

            // Determine the scale needed to fit the image in its parent layout element.
            var availableHorizontalSpace = (float)(parentLayoutElement.Bounds.Width - margins.Left * 1440 - margins.Right * 1440);
            float imageLayoutWidth = imageSizeInLayout.Width;
            // Ratio of available width to the image's current laid-out width; for example, 6000
            // available over 3000 laid out gives 2. It can exceed 1, so small images are enlarged.
            var scaleFactor = availableHorizontalSpace / imageLayoutWidth;

            // Scale the image according to the resulting ratio.
            image.Size = new System.Drawing.SizeF(
                scaleFactor * image.ScaleX * image.OriginalSize.Width,
                scaleFactor * image.ScaleY * image.OriginalSize.Height);

            // If needed, scale the image so that it doesn't occupy more vertical space than allowed.
            var s = srv.Document.Sections[0];
            // Height cap in document units. For example, a printable height of 10 with factor 0.3
            // gives 3, so an image 6 high is halved in both dimensions and keeps its aspect ratio.
            var pageHeightFactor = (s.Page.Height - s.Margins.Top - s.Margins.Bottom) * maxHeightFactor;
            if (image.Size.Height > pageHeightFactor)
            {
                scaleFactor = pageHeightFactor / image.Size.Height;
                image.Size = new System.Drawing.SizeF(
                    scaleFactor * image.Size.Width,
                    scaleFactor * image.Size.Height);
            }
        }

        public static void ScaleImage(RichEditDocumentServer srv, DocumentImage image, float maxHeightFactor = 0.3f)
        {
            // An empty Thickness means zero margins, so the full parent width is available.
            ScaleImage(srv, image, new Thickness(), maxHeightFactor);
        }
    }
}
