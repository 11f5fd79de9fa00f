// Stand-in for DevExpress printing (DevExpress.Xpf.Printing, DevExpress.XtraPrinting,
// DevExpress.Drawing.Printing; not served): links that collect printable controls into a document,
// and the PDF export options; and the grid (DevExpress.Xpf.Grid) whose table view 012 prints. There is
// no document renderer: exporting a document to PDF throws NotSupportedException.
using System;
using System.Collections.Generic;
using System.IO;

[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]

namespace DevExpress.Drawing.Printing
{
    public enum DXPaperKind { Custom = 0, Letter = 1, A3 = 8, A4 = 9, A5 = 11 }
}

namespace DevExpress.XtraPrinting
{
    public class PdfDocumentOptions
    {
        public string Title { get; set; }
        public string Producer { get; set; }
    }

    public class PdfExportOptions
    {
        public PdfDocumentOptions DocumentOptions { get; } = new PdfDocumentOptions();
    }

    public class ExportOptions
    {
        public PdfExportOptions Pdf { get; } = new PdfExportOptions();
    }

    public class PrintingSystem
    {
        public ExportOptions ExportOptions { get; } = new ExportOptions();

        public void ExportToPdf(Stream stream)
        {
            throw new NotSupportedException("The DevExpress printing stand-in has no PDF renderer.");
        }
    }
}

namespace DevExpress.Xpf.Printing
{
    using DevExpress.Drawing.Printing;
    using DevExpress.XtraPrinting;

    /// <summary>A control that a printable link can print.</summary>
    public interface IPrintableControl
    {
    }

    public abstract class TemplatedLink
    {
        public DXPaperKind PaperKind { get; set; }
        public bool Landscape { get; set; }
        public System.Drawing.Printing.Margins Margins { get; set; }
        public PrintingSystem PrintingSystem { get; } = new PrintingSystem();
    }

    public class PrintableControlLink : TemplatedLink
    {
        public PrintableControlLink(IPrintableControl control)
        {
            Control = control;
        }

        public IPrintableControl Control { get; }
    }

    public class CompositeLink : TemplatedLink
    {
        public CompositeLink(IEnumerable<TemplatedLink> links)
        {
            Links = new List<TemplatedLink>(links);
        }

        public List<TemplatedLink> Links { get; }

        public void CreateDocument()
        {
        }
    }
}

namespace DevExpress.Xpf.Grid
{
    using System.Windows;
    using DevExpress.Xpf.Printing;

    public enum AutoGenerateColumnsMode { None, AddNew, KeepOld, RemoveOld }

    public abstract class DataControlBase : System.Windows.Controls.Control
    {
        public static bool AllowInfiniteGridSize { get; set; }
    }

    /// <summary>A grid bound to ItemsSource; its View (a table view) is the part that prints.</summary>
    public class GridControl : DataControlBase
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(GridControl), new PropertyMetadata(null));

        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public AutoGenerateColumnsMode AutoGenerateColumns { get; set; }
        public DataViewBase View { get; set; }
    }

    public abstract class DataViewBase : System.Windows.Controls.Control
    {
    }

    public class TableView : DataViewBase, IPrintableControl
    {
    }
}
