// Stand-in for DevExpress.XtraEditors (DevExpress WinForms, not served by any registry): the editors the product's
// code uses, each a thin subclass of the WinForms control that does the same job.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode
    {
        Default,
        None,
        Horizontal,
        Vertical
    }

    public enum ImageAlignToText
    {
        None,
        LeftTop,
        LeftCenter,
        LeftBottom,
        RightTop,
        RightCenter,
        RightBottom,
        TopLeft,
        TopCenter,
        TopRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    public enum ImageLocation
    {
        Default,
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    public class XtraUserControl : UserControl
    {
    }

    public class XtraForm : Form
    {
    }

    /// <summary>A label; Vertical auto-size keeps the width and grows the height to the wrapped text.</summary>
    public class LabelControl : Label
    {
        private LabelAutoSizeMode _autoSizeMode = LabelAutoSizeMode.Default;

        public LabelControl()
        {
            Appearance = new AppearanceObject();
        }

        public AppearanceObject Appearance { get; private set; }

        public new LabelAutoSizeMode AutoSizeMode
        {
            get { return _autoSizeMode; }
            set
            {
                _autoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Horizontal || value == LabelAutoSizeMode.Default;
                FitHeight();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitHeight();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitHeight();
        }

        private void FitHeight()
        {
            if (_autoSizeMode != LabelAutoSizeMode.Vertical || Width <= 0)
                return;
            var height = TextRenderer.MeasureText(Text ?? string.Empty, Font, new Size(Width, int.MaxValue), TextFormatFlags.WordBreak).Height + Padding.Vertical;
            if (height != Height)
                Height = Math.Max(height, MinimumSize.Height);
        }
    }

    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            Appearance = new AppearanceObject();
        }

        public new AppearanceObject Appearance { get; private set; }
        /// <summary>
        /// ShowFocusRectangle and AllowFocus are only stored here, so the button still takes focus.
        /// DevExpress keeps a button whose AllowFocus is False from taking focus.
        /// </summary>
        public DefaultBoolean ShowFocusRectangle { get; set; }
        public DefaultBoolean AllowFocus { get; set; }

        public ImageLocation ImageLocation
        {
            get { return ImageAlign == ContentAlignment.MiddleLeft ? ImageLocation.MiddleLeft : ImageLocation.Default; }
            // Only MiddleLeft changes the button here, and any other value is dropped and reads
            // back as Default. DevExpress keeps and applies each location; ImageToTextAlignment
            // and ImageToTextIndent are likewise only stored here.
            set
            {
                if (value == ImageLocation.MiddleLeft)
                {
                    ImageAlign = ContentAlignment.MiddleLeft;
                    TextImageRelation = TextImageRelation.ImageBeforeText;
                }
            }
        }

        public ImageAlignToText ImageToTextAlignment { get; set; }
        public int ImageToTextIndent { get; set; }
    }

    /// <summary>Base of the value editors: EditValue with its changing and changed events.</summary>
    public interface IEditValue
    {
        object EditValue { get; set; }
        event EventHandler EditValueChanged;
    }

    public class TextEdit : TextBox, IEditValue
    {
        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit();
        }

        public RepositoryItemTextEdit Properties { get; private set; }

        public object EditValue
        {
            // EditValue reads back as the text, so an int 42 set here returns the string "42",
            // whereas DevExpress keeps the object that was set.
            get { return Text; }
            set { Text = value == null ? string.Empty : Convert.ToString(value); }
        }

        public event EventHandler EditValueChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
        }

        /// <summary>Shows the scroll bars only when the text needs them.</summary>
        public bool AutoScrollBars { get; set; }

        /// <summary>
        /// This hides the base Properties with a second object whose ScrollBars and LinesCount are
        /// never read, so the box keeps the vertical bar set above, whereas DevExpress applies the
        /// ScrollBars setting.
        /// </summary>
        public new RepositoryItemMemoEdit Properties { get; } = new RepositoryItemMemoEdit();
    }

    /// <summary>A check box whose caption and style live in Properties, as in the original editor.</summary>
    public class CheckEdit : CheckBox, IEditValue
    {
        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit(this);
        }

        public RepositoryItemCheckEdit Properties { get; private set; }

        public object EditValue
        {
            get { return Checked; }
            set { Checked = value is bool b && b; }
        }

        public event EventHandler EditValueChanged;

        /// <summary>A check editor posts its value at once: a user's check validates it.</summary>
        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            OnValidated(EventArgs.Empty);
        }
    }

    /// <summary>
    /// A drop-down list over Properties.DataSource: each item shows its DisplayMember and stands for its ValueMember.
    /// A value that is not in the list is shown with the text from Properties.CustomDisplayText.
    /// </summary>
    public class LookUpEdit : ComboBox, IEditValue
    {
        private object _editValue;
        private bool _filling;
        private bool _changing;

        public LookUpEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Properties = CreateRepositoryItem();
            Properties.Changed += (s, e) => FillItems();
        }

        public RepositoryItemLookUpEdit Properties { get; private set; }

        public object EditValue
        {
            get { return _editValue; }
            set
            {
                if (Equals(_editValue, value))
                    return;
                // The handler may change NewValue or cancel; a value set while it runs (its model's binding) raises no second event.
                var e = new ChangingEventArgs(_editValue, value);
                if (!_changing)
                {
                    _changing = true;
                    try
                    {
                        EditValueChanging?.Invoke(this, e);
                    }
                    finally
                    {
                        _changing = false;
                    }
                }
                if (e.Cancel || Equals(_editValue, e.NewValue))
                {
                    FillItems();
                    return;
                }
                _editValue = e.NewValue;
                FillItems();
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event ChangingEventHandler EditValueChanging;
        public event EventHandler EditValueChanged;

        protected virtual RepositoryItemLookUpEdit CreateRepositoryItem()
        {
            return new RepositoryItemLookUpEdit();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // A read-only editor here still lets the user pick an item, which then shows while
            // EditValue stays unchanged, whereas DevExpress keeps a read-only editor's value from
            // being changed.
            if (_filling || SelectedIndex < 0 || Properties.ReadOnly)
                return;
            var item = (Item)Items[SelectedIndex];
            if (item.InList)
                EditValue = item.Value;
        }

        private void FillItems()
        {
            _filling = true;
            try
            {
                BeginUpdate();
                Items.Clear();
                var found = -1;
                if (Properties.DataSource is IEnumerable source)
                {
                    foreach (var entry in source)
                    {
                        var value = Member(entry, Properties.ValueMember);
                        if (Equals(value, _editValue))
                            found = Items.Count;
                        Items.Add(new Item(value, Convert.ToString(Member(entry, Properties.DisplayMember)), true));
                    }
                }
                // A null EditValue leaves nothing selected and shows an empty box, since
                // Properties.NullText is never read, whereas DevExpress shows that text for null.
                if (found < 0 && _editValue != null)
                {
                    var args = new CustomDisplayTextEventArgs(_editValue, Convert.ToString(_editValue));
                    Properties.RaiseCustomDisplayText(this, args);
                    found = Items.Add(new Item(_editValue, args.DisplayText, false));
                }
                SelectedIndex = found;
                EndUpdate();
            }
            finally
            {
                _filling = false;
            }
        }

        private static object Member(object entry, string member)
        {
            if (entry == null || string.IsNullOrEmpty(member))
                return entry;
            var property = TypeDescriptor.GetProperties(entry)[member];
            return property == null ? entry : property.GetValue(entry);
        }

        private sealed class Item
        {
            public Item(object value, string text, bool inList)
            {
                Value = value;
                Text = text;
                InList = inList;
            }

            public object Value { get; private set; }
            public string Text { get; private set; }
            public bool InList { get; private set; }

            public override string ToString()
            {
                return Text;
            }
        }
    }

    /// <summary>A panel whose border is chosen by BorderStyles.</summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles _borderStyle = BorderStyles.Default;

        public PanelControl()
        {
            Appearance = new AppearanceObject();
        }

        public AppearanceObject Appearance { get; private set; }

        public new BorderStyles BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl()
        {
            Properties = new RepositoryItemProgressBar();
        }

        public RepositoryItemProgressBar Properties { get; private set; }

        public object EditValue
        {
            get { return Value; }
            // The value is clamped to the ProgressBar's own Minimum and Maximum, so 150 gives 100
            // when the control keeps 0..100. Properties.Minimum and Maximum are never read,
            // whereas DevExpress bounds the value by them.
            set { Value = Math.Max(Minimum, Math.Min(Maximum, Convert.ToInt32(value ?? 0))); }
        }
    }

    public class MarqueeProgressBarControl : ProgressBar
    {
        public MarqueeProgressBarControl()
        {
            Style = ProgressBarStyle.Marquee;
            // Properties.Stopped and ShowTitle are only stored, so the marquee keeps moving and no
            // title is drawn, whereas DevExpress halts the animation when Stopped is set.
            Properties = new RepositoryItemMarqueeProgressBar();
        }

        public RepositoryItemMarqueeProgressBar Properties { get; private set; }

        /// <summary>The title the bar shows.</summary>
        public object EditValue
        {
            get { return Text; }
            set { Text = value == null ? string.Empty : Convert.ToString(value); }
        }
    }

    /// <summary>A date picker; EditValue is its DateTime.</summary>
    public class DateEdit : DateTimePicker, IEditValue
    {
        public DateEdit()
        {
            Properties = new RepositoryItemTextEdit();
            Format = DateTimePickerFormat.Short;
        }

        public RepositoryItemTextEdit Properties { get; private set; }

        public object EditValue
        {
            get { return Value; }
            // Null or a date outside MinDate..MaxDate becomes the current date and time, so
            // EditValue never reads null, whereas DevExpress keeps null and shows an empty editor.
            set { Value = value is DateTime d && d >= MinDate && d <= MaxDate ? d : DateTime.Now; }
        }

        public event EventHandler EditValueChanged;

        protected override void OnValueChanged(EventArgs eventargs)
        {
            base.OnValueChanged(eventargs);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A time picker.</summary>
    public class TimeEdit : DateEdit
    {
        public TimeEdit()
        {
            Format = DateTimePickerFormat.Time;
            ShowUpDown = true;
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines
    {
        Glyph,
        Close,
        Right,
        Left,
        Up,
        Down,
        Ellipsis,
        Combo,
        Delete,
        OK,
        Plus,
        Minus,
        Redo,
        Undo,
        Search,
        Clear
    }

    public enum CheckStyles
    {
        Standard,
        Radio,
        UserDefined,
        Default,
        UseState
    }

    public enum BorderStyles
    {
        Default,
        NoBorder,
        Simple,
        Flat,
        HotFlat,
        UltraFlat,
        Style3D,
        Office2003
    }

    public enum EditValueChangedFiringMode
    {
        Default,
        Buffered
    }

    public class EditorButton
    {
        public EditorButton()
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        public void AddRange(EditorButton[] buttons)
        {
            foreach (var button in buttons)
                Add(button);
        }
    }

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; private set; }
        public object NewValue { get; set; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(object value, string displayText)
        {
            Value = value;
            DisplayText = displayText;
        }

        public object Value { get; private set; }
        public string DisplayText { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of an editor, shared by a stand-alone editor and grid cells.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public bool ReadOnly { get; set; }
        public string NullText { get; set; }
        /// <summary>
        /// The firing mode is only stored, so editors here raise EditValueChanged on every change,
        /// whereas Buffered in DevExpress delays the event until input pauses.
        /// </summary>
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }

        public event EventHandler<CustomDisplayTextEventArgs> CustomDisplayText;

        public void RaiseCustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            CustomDisplayText?.Invoke(sender, e);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public int MaxLength { get; set; }
        public char PasswordChar { get; set; }
        public bool UseReadOnlyAppearance { get; set; } = true;
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public DevExpress.Utils.DefaultBoolean AllowHtmlDraw { get; set; }
        public int LinesCount { get; set; }
        public ScrollBars ScrollBars { get; set; }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public bool ShowTitle { get; set; }
        public bool PercentView { get; set; }
        public bool FlowAnimationEnabled { get; set; }
        public Padding ProgressPadding { get; set; }
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItem
    {
        public bool ShowTitle { get; set; }
        public bool Stopped { get; set; }
        public Padding ProgressPadding { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private readonly CheckBox _owner;

        /// <summary>
        /// Without an owner, as for a grid column's ColumnEdit, Caption reads null and ignores a
        /// set, and AutoHeight reads false, whereas DevExpress keeps the caption on the repository
        /// item itself.
        /// </summary>
        public RepositoryItemCheckEdit()
        {
        }

        public RepositoryItemCheckEdit(CheckBox owner)
        {
            _owner = owner;
        }

        public string Caption
        {
            get { return _owner?.Text; }
            set
            {
                if (_owner != null)
                    _owner.Text = value;
            }
        }

        public CheckStyles CheckStyle { get; set; }

        public bool AutoHeight
        {
            get { return _owner?.AutoSize ?? false; }
            set
            {
                if (_owner != null)
                    _owner.AutoSize = value;
            }
        }

        public bool AutoWidth { get; set; }
    }

    public class RepositoryItemLookUpEditBase : RepositoryItem
    {
        private object _dataSource;

        public RepositoryItemLookUpEditBase()
        {
            Buttons = new EditorButtonCollection();
        }

        public EditorButtonCollection Buttons { get; private set; }
        public DefaultBoolean AllowNullInput { get; set; }

        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                OnChanged();
            }
        }

        /// <summary>
        /// Only DataSource raises Changed here, so setting ValueMember or DisplayMember later
        /// leaves the list as it was until DataSource or EditValue is set again. DevExpress updates
        /// the display when the members change.
        /// </summary>
        public string ValueMember { get; set; }
        public string DisplayMember { get; set; }

        public event EventHandler Changed;

        protected void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        public int DropDownRows { get; set; } = 7;
        public bool ShowHeader { get; set; }
        public bool ShowFooter { get; set; }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>Shows an error icon beside an editor.</summary>
    public class DXErrorProvider : ErrorProvider
    {
    }
}
