// Stand-in for DevExpress.XtraRichEdit (DevExpress WinForms, not served by any registry): RichEditControl is a
// RichTextBox with the Document API the product's log view uses (paragraphs, ranges, character colour).
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraRichEdit.API.Native;

namespace DevExpress.XtraRichEdit
{
    public enum DocumentCapability
    {
        Default,
        Disabled,
        Enabled,
        Hidden
    }

    public enum RichEditViewType
    {
        PrintLayout,
        Draft,
        Simple
    }

    public class RichEditBehaviorOptions
    {
        public DocumentCapability Open { get; set; }
        public DocumentCapability CreateNew { get; set; }
        public DocumentCapability Save { get; set; }
        public DocumentCapability SaveAs { get; set; }
        public DocumentCapability Drop { get; set; }
        public DocumentCapability Paste { get; set; }
        public DocumentCapability Zooming { get; set; }
    }

    /// <summary>
    /// These options are only stored and nothing in this stub reads them, so a setting such as
    /// Behavior.Paste = Disabled does not block pasting as it does in DevExpress.
    /// </summary>
    public class RichEditControlOptions
    {
        public RichEditBehaviorOptions Behavior { get; } = new RichEditBehaviorOptions();
        public RichEditDocumentCapabilitiesOptions DocumentCapabilities { get; } = new RichEditDocumentCapabilitiesOptions();
        public RichEditDocumentSaveOptions DocumentSaveOptions { get; } = new RichEditDocumentSaveOptions();
    }

    public class RichEditDocumentCapabilitiesOptions
    {
        public DocumentCapability ParagraphBorders { get; set; }
    }

    public class RichEditDocumentSaveOptions
    {
        public DocumentFormat CurrentFormat { get; set; }
    }

    public enum DocumentFormat
    {
        Undefined,
        PlainText,
        Rtf
    }

    public enum DocumentLayoutUnit
    {
        Document,
        Twip,
        Pixel
    }

    public class SimpleView
    {
        private readonly RichTextBox _owner;

        internal SimpleView(RichTextBox owner)
        {
            _owner = owner;
        }

        public Color BackColor
        {
            get { return _owner.BackColor; }
            set { _owner.BackColor = value; }
        }

        public DevExpress.Portable.PortablePadding Padding { get; set; }
    }

    public class RichEditViewRepository
    {
        internal RichEditViewRepository(RichTextBox owner)
        {
            SimpleView = new SimpleView(owner);
        }

        public SimpleView SimpleView { get; private set; }
    }

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public Menu.RichEditPopupMenu Menu { get; set; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    /// <summary>A rich text box with the Document API; the right-click menu comes from PopupMenuShowing.</summary>
    public class RichEditControl : RichTextBox
    {
        public RichEditControl()
        {
            Document = new Document(this);
            Views = new RichEditViewRepository(this);
            DetectUrls = false;
        }

        public Document Document { get; private set; }
        public RichEditControlOptions Options { get; } = new RichEditControlOptions();
        public RichEditViewRepository Views { get; private set; }
        public RichEditViewType ActiveViewType { get; set; }
        public DocumentLayoutUnit LayoutUnit { get; set; }
        public bool EnableToolTips { get; set; }

        public event EventHandler DocumentLoaded;
        public event EventHandler EmptyDocumentCreated;
        public event PopupMenuShowingEventHandler PopupMenuShowing;

        /// <summary>
        /// The raiseDocumentClosing argument is ignored here, so no DocumentClosing notice is ever
        /// raised, unlike DevExpress, which raises it first when the argument is true.
        /// </summary>
        public void CreateNewDocument(bool raiseDocumentClosing)
        {
            Clear();
            EmptyDocumentCreated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Loads the document file: RTF by its extension, else plain text.</summary>
        public void LoadDocument(string fileName)
        {
            // Any extension other than .rtf loads as plain text in this stub, whereas DevExpress
            // also recognises other formats, such as .docx or .html, by their extension.
            LoadFile(fileName, fileName.EndsWith(".rtf", StringComparison.OrdinalIgnoreCase) ? RichTextBoxStreamType.RichText : RichTextBoxStreamType.PlainText);
            DocumentLoaded?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right)
                return;
            // Handlers receive Menu as null here and must build the whole menu themselves, unlike
            // DevExpress, which hands them its built-in context menu to edit.
            var args = new PopupMenuShowingEventArgs();
            PopupMenuShowing?.Invoke(this, args);
            if (args.Menu == null || args.Menu.Items.Count == 0)
                return;
            var strip = new ContextMenuStrip();
            foreach (var item in args.Menu.Items)
            {
                var menuItem = new ToolStripMenuItem(item.Caption, item.Image) { Checked = (item as DXMenuCheckItem)?.Checked ?? false };
                var source = item;
                menuItem.Click += (s, a) => source.PerformClick();
                strip.Items.Add(menuItem);
            }
            strip.Show(this, e.Location);
        }
    }
}

namespace DevExpress.XtraRichEdit.Menu
{
    public class RichEditPopupMenu : DXPopupMenu
    {
    }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    public class DocumentPosition
    {
        public DocumentPosition(int position)
        {
            Position = position;
        }

        public int Position { get; private set; }

        public int ToInt()
        {
            return Position;
        }
    }

    public class DocumentRange
    {
        public DocumentRange(int start, int length)
        {
            Start = new DocumentPosition(start);
            End = new DocumentPosition(start + length);
            Length = length;
        }

        public DocumentPosition Start { get; private set; }
        public DocumentPosition End { get; private set; }
        public int Length { get; private set; }
    }

    public class Paragraph
    {
        internal Paragraph(DocumentRange range)
        {
            Range = range;
        }

        public DocumentRange Range { get; private set; }
    }

    /// <summary>The paragraphs of the text; each range includes its paragraph mark, so an empty one has length 1.</summary>
    public class ParagraphCollection
    {
        private readonly RichTextBox _owner;

        internal ParagraphCollection(RichTextBox owner)
        {
            _owner = owner;
        }

        public int Count => Ranges().Length;

        public Paragraph this[int index] => Ranges()[index];

        public Paragraph Get(DocumentPosition position)
        {
            var ranges = Ranges();
            return ranges.LastOrDefault(x => x.Range.Start.ToInt() <= position.ToInt()) ?? ranges[0];
        }

        private Paragraph[] Ranges()
        {
            var lines = _owner.Text.Split('\n');
            var result = new Paragraph[lines.Length];
            var start = 0;
            for (var i = 0; i < lines.Length; i++)
            {
                result[i] = new Paragraph(new DocumentRange(start, lines[i].Length + 1));
                start += lines[i].Length + 1;
            }
            return result;
        }
    }

    public class CharacterProperties
    {
        internal CharacterProperties(DocumentRange range)
        {
            Range = range;
        }

        internal DocumentRange Range { get; private set; }
        public Color? ForeColor { get; set; }
        public string FontName { get; set; }
    }

    public class Document
    {
        private readonly RichTextBox _owner;

        internal Document(RichTextBox owner)
        {
            _owner = owner;
            Paragraphs = new ParagraphCollection(owner);
            DefaultCharacterProperties = new DefaultCharacterPropertiesHolder(owner);
        }

        public ParagraphCollection Paragraphs { get; private set; }
        public DefaultCharacterPropertiesHolder DefaultCharacterProperties { get; private set; }

        public DocumentRange Range => new DocumentRange(0, _owner.TextLength + 1);

        public DocumentPosition CaretPosition
        {
            get { return new DocumentPosition(_owner.SelectionStart); }
            set
            {
                _owner.SelectionStart = Math.Min(value.ToInt(), _owner.TextLength);
                _owner.SelectionLength = 0;
            }
        }

        public string Text => _owner.Text;

        /// <summary>
        /// BeginUpdate and EndUpdate do nothing in this stub, so each edit between them redraws at
        /// once, whereas DevExpress holds back layout and redraw until the matching EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        public DocumentRange AppendText(string text)
        {
            var start = _owner.TextLength;
            _owner.AppendText(text);
            return new DocumentRange(start, _owner.TextLength - start);
        }

        public void Delete(DocumentRange range)
        {
            var start = Math.Min(range.Start.ToInt(), _owner.TextLength);
            _owner.Select(start, Math.Min(range.Length, _owner.TextLength - start));
            _owner.SelectedText = string.Empty;
        }

        public CharacterProperties BeginUpdateCharacters(DocumentRange range)
        {
            return new CharacterProperties(range);
        }

        /// <summary>
        /// Only ForeColor is applied in this stub, and FontName set on the returned properties is
        /// dropped, while DevExpress applies every property that was set.
        /// </summary>
        public void EndUpdateCharacters(CharacterProperties properties)
        {
            if (properties.ForeColor == null)
                return;
            _owner.Select(properties.Range.Start.ToInt(), properties.Range.Length);
            _owner.SelectionColor = properties.ForeColor.Value;
            _owner.Select(_owner.TextLength, 0);
        }
    }

    public class DefaultCharacterPropertiesHolder
    {
        private readonly RichTextBox _owner;

        internal DefaultCharacterPropertiesHolder(RichTextBox owner)
        {
            _owner = owner;
        }

        public string FontName
        {
            get { return _owner.Font.Name; }
            set { _owner.Font = new Font(value, _owner.Font.Size); }
        }
    }
}

namespace DevExpress.Portable
{
    /// <summary>Padding in the document views' own units.</summary>
    public struct PortablePadding
    {
        public PortablePadding(int all)
        {
            Left = Top = Right = Bottom = all;
        }

        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }

        public static implicit operator PortablePadding(System.Windows.Forms.Padding padding)
        {
            return new PortablePadding { Left = padding.Left, Top = padding.Top, Right = padding.Right, Bottom = padding.Bottom };
        }
    }
}
