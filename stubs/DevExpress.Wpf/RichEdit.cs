// Stand-in for the DevExpress RichEdit document server (DevExpress.XtraRichEdit, its API.Native and
// API.Layout namespaces, DevExpress.Office; not served). It keeps the document that 012 builds:
// sections, paragraphs, tables with cells, text and images. There is no layout engine or PDF
// renderer: the document layout and ExportToPdf throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DevExpress.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit.API.Layout;
using DevExpress.XtraRichEdit.API.Native;

namespace DevExpress.Office
{
    public enum DocumentUnit { Document, Inch, Millimeter, Centimeter, Point }
}

namespace DevExpress.Office.Utils
{
    public static class Units
    {
    }
}

namespace DevExpress.XtraRichEdit
{
    public static class Characters
    {
        public const char PageBreak = '\f';
    }

    public class RichEditDocumentServer : IDisposable
    {
        public Document Document { get; } = new Document();

        public DocumentLayout DocumentLayout { get; } = new DocumentLayout();

        public void ExportToPdf(Stream stream, PdfExportOptions options)
        {
            throw new NotSupportedException("The DevExpress RichEdit stand-in has no PDF renderer.");
        }

        public void Dispose()
        {
        }
    }
}

namespace DevExpress.XtraRichEdit.API.Layout
{
    public abstract class RangedLayoutElementBase
    {
        public Rectangle Bounds { get; protected set; }

        /// <summary>
        /// Always null in this stub, unlike DevExpress, which returns the nearest enclosing layout
        /// element of that type.
        /// </summary>
        public T GetParentByType<T>() where T : RangedLayoutElementBase => null;

        /// <summary>
        /// Ignores the element passed and returns this element's own Bounds, which nothing here
        /// sets; DevExpress gives the bounds relative to that element.
        /// </summary>
        public Rectangle GetRelativeBounds(RangedLayoutElementBase element) => Bounds;
    }

    public class InlineDrawingObjectBox : RangedLayoutElementBase { }

    public class LayoutTableCell : RangedLayoutElementBase { }

    public class LayoutColumn : RangedLayoutElementBase { }

    public class DocumentLayout
    {
        public T GetElement<T>(DocumentPosition position) where T : RangedLayoutElementBase
        {
            throw new NotSupportedException("The DevExpress RichEdit stand-in has no layout engine.");
        }
    }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    public enum ParagraphAlignment { Left, Center, Right, Justify }

    public enum TableLayoutType { Fixed, Autofit }

    public enum WidthType { None, Auto, FiftiethsOfPercent, Fixed }

    public enum TableRowAlignment { Left, Center, Right }

    /// <summary>A place in the document: the text it holds starts there.</summary>
    public class DocumentPosition
    {
        internal DocumentPosition(List<string> text)
        {
            Text = text;
        }

        internal List<string> Text { get; }
    }

    public class DocumentRange
    {
        internal DocumentRange(List<string> text)
        {
            Start = new DocumentPosition(text);
            // End is the same position as Start, so a range covers no span; DevExpress ranges run
            // from a start to a separate end.
            End = Start;
        }

        public DocumentPosition Start { get; }
        public DocumentPosition End { get; }
    }

    public class CharacterProperties
    {
        public float? FontSize { get; set; }
        public string FontName { get; set; }
    }

    public class ParagraphProperties
    {
        public ParagraphAlignment? Alignment { get; set; }
    }

    public class Paragraph
    {
        public DocumentRange Range { get; } = new DocumentRange(new List<string>());
    }

    public class ParagraphCollection : List<Paragraph>
    {
        public Paragraph Append()
        {
            var paragraph = new Paragraph();
            Add(paragraph);
            return paragraph;
        }
    }

    public class DocumentImageSource
    {
        private DocumentImageSource(byte[] data)
        {
            Data = data;
        }

        internal byte[] Data { get; }

        public static DocumentImageSource FromStream(Stream stream)
        {
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                return new DocumentImageSource(copy.ToArray());
            }
        }
    }

    public class DocumentImage
    {
        internal DocumentImage(DocumentImageSource source, SizeF originalSize)
        {
            Source = source;
            OriginalSize = originalSize;
            Size = originalSize;
        }

        internal DocumentImageSource Source { get; }
        public DocumentRange Range { get; } = new DocumentRange(new List<string>());
        public SizeF OriginalSize { get; }
        public SizeF Size { get; set; }
        public float ScaleX => OriginalSize.Width == 0 ? 1f : Size.Width / OriginalSize.Width;
        public float ScaleY => OriginalSize.Height == 0 ? 1f : Size.Height / OriginalSize.Height;
    }

    public class DocumentImageCollection : List<DocumentImage>
    {
        /// <summary>
        /// The position is ignored: the image is only added to this list, sized to its pixel width
        /// and height, and is not placed in the text.
        /// </summary>
        public DocumentImage Insert(DocumentPosition position, DocumentImageSource source)
        {
            SizeF size;
            using (var stream = new MemoryStream(source.Data))
            using (var image = Image.FromStream(stream))
            {
                size = new SizeF(image.Width, image.Height);
            }

            var documentImage = new DocumentImage(source, size);
            Add(documentImage);
            return documentImage;
        }
    }

    public class TableCell
    {
        internal TableCell(TableRow row)
        {
            Row = row;
        }

        internal TableRow Row { get; }
        public DocumentRange Range { get; } = new DocumentRange(new List<string>());
        public TableCell Next => Row.Cells.IndexOf(this) + 1 < Row.Cells.Count ? Row.Cells[Row.Cells.IndexOf(this) + 1] : null;
        public float LeftPadding { get; set; }
        public float TopPadding { get; set; }
        public float RightPadding { get; set; }
    }

    public class TableRow
    {
        internal TableRow(Table table, int columns)
        {
            Table = table;
            for (var i = 0; i < columns; ++i)
                Cells.Add(new TableCell(this));
        }

        internal Table Table { get; }
        public List<TableCell> Cells { get; } = new List<TableCell>();
        public TableCell FirstCell => Cells[0];
        public TableRow Next => Table.Rows.IndexOf(this) + 1 < Table.Rows.Count ? Table.Rows[Table.Rows.IndexOf(this) + 1] : null;
    }

    public class TableBorder
    {
        public Color LineColor { get; set; }
    }

    public class TableBorders
    {
        public TableBorder Left { get; } = new TableBorder();
        public TableBorder Top { get; } = new TableBorder();
        public TableBorder Right { get; } = new TableBorder();
        public TableBorder Bottom { get; } = new TableBorder();
    }

    public class Table
    {
        internal Table(int rows, int columns)
        {
            for (var i = 0; i < rows; ++i)
                Rows.Add(new TableRow(this, columns));
        }

        public List<TableRow> Rows { get; } = new List<TableRow>();
        public TableCell this[int row, int column] => Rows[row].Cells[column];
        public TableLayoutType TableLayout { get; set; }
        public WidthType PreferredWidthType { get; set; }
        public float PreferredWidth { get; set; }
        public float TopPadding { get; set; }
        public float BottomPadding { get; set; }
        public float LeftPadding { get; set; }
        public float RightPadding { get; set; }
        public TableRowAlignment TableAlignment { get; set; }
        public Color TableBackgroundColor { get; set; }
        public TableBorders Borders { get; } = new TableBorders();

        /// <summary>Joins the second cell into the first: it leaves its row.</summary>
        public void MergeCells(TableCell first, TableCell last)
        {
            // Only the last cell leaves its row, and its text goes with it; cells between first
            // and last stay, whereas DevExpress merges every cell from first to last into one.
            if (last != null && last != first)
                last.Row.Cells.Remove(last);
        }
    }

    public class TableCollection : List<Table>
    {
        public Table Create(DocumentPosition position, int rows, int columns)
        {
            var table = new Table(rows, columns);
            Add(table);
            return table;
        }
    }

    public class Section
    {
        public class PageSettings
        {
            public DXPaperKind PaperKind { get; set; }
            public float Height { get; set; } = 11.69f;
        }

        public class MarginSettings
        {
            public float Top { get; set; }
            public float Left { get; set; }
            public float Right { get; set; }
            public float Bottom { get; set; }
        }

        public PageSettings Page { get; } = new PageSettings();
        public MarginSettings Margins { get; } = new MarginSettings();
    }

    public class Document
    {
        private readonly List<string> _body = new List<string>();

        public Document()
        {
            Range = new DocumentRange(_body);
        }

        public DevExpress.Office.DocumentUnit Unit { get; set; }
        public List<Section> Sections { get; } = new List<Section> { new Section() };
        public ParagraphCollection Paragraphs { get; } = new ParagraphCollection();
        public DocumentImageCollection Images { get; } = new DocumentImageCollection();
        public TableCollection Tables { get; } = new TableCollection();
        public CharacterProperties DefaultCharacterProperties { get; } = new CharacterProperties();
        public DocumentRange Range { get; }

        public void AppendText(string text) => _body.Add(text);

        public DocumentRange InsertText(DocumentPosition position, string text)
        {
            position.Text.Add(text);
            return new DocumentRange(position.Text);
        }

        public DocumentRange InsertSingleLineText(DocumentPosition position, string text) => InsertText(position, text);

        /// <summary>
        /// Returns a fresh object that EndUpdateCharacters ignores, so fonts set through it change
        /// nothing, where DevExpress applies them to the range when the update ends;
        /// BeginUpdateParagraphs does the same with alignment.
        /// </summary>
        public CharacterProperties BeginUpdateCharacters(DocumentRange range) => new CharacterProperties();

        public void EndUpdateCharacters(CharacterProperties properties)
        {
        }

        public ParagraphProperties BeginUpdateParagraphs(DocumentRange range) => new ParagraphProperties();

        public void EndUpdateParagraphs(ParagraphProperties properties)
        {
        }
    }
}
