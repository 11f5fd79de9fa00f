using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Garvanex.Data.Formatters;

namespace Garvanex.Controls.Helpers
{
    /// <summary>
    /// Check edits that act as one choice: each stands for a value, checking one unchecks the others and sets Value.
    /// </summary>
    public class CheckEditGroup<T> : IEnumerable<KeyValuePair<CheckEdit, T>>, INotifyPropertyChanged
    {
        private readonly List<KeyValuePair<CheckEdit, T>> _items = new List<KeyValuePair<CheckEdit, T>>();
        private T _value;
        private bool _updating;

        public event PropertyChangedEventHandler PropertyChanged;

        public T Value
        {
            get { return _value; }
            set
            {
                var changed = !EqualityComparer<T>.Default.Equals(_value, value);
                _value = value;
                UpdateChecks();
                if (changed)
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            }
        }

        public void Add(CheckEdit checkEdit, T value)
        {
            _items.Add(new KeyValuePair<CheckEdit, T>(checkEdit, value));
            checkEdit.CheckedChanged += CheckEdit_CheckedChanged;
            UpdateChecks();
        }

        public IEnumerator<KeyValuePair<CheckEdit, T>> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void CheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (_updating)
                return;
            var item = _items.First(x => x.Key == sender);
            if (item.Key.Checked)
                Value = item.Value;
            else
                UpdateChecks();
        }

        private void UpdateChecks()
        {
            _updating = true;
            try
            {
                foreach (var item in _items)
                    item.Key.Checked = EqualityComparer<T>.Default.Equals(item.Value, _value);
            }
            finally
            {
                _updating = false;
            }
        }
    }

    public static class LookupHelpers
    {
        /// <summary>The product's lookup look: no header or footer.</summary>
        public static void DefaultUi(RepositoryItemLookUpEdit properties)
        {
            properties.ShowHeader = false;
            properties.ShowFooter = false;
        }

        /// <summary>Shows LookupEntry lists: DisplayText is shown, Value is the edit value.</summary>
        public static void FormatForLookupEntry(this RepositoryItemLookUpEditBase properties)
        {
            properties.ValueMember = nameof(ILookupEntry.Value);
            properties.DisplayMember = nameof(ILookupEntry.DisplayText);
        }

        public static List<LookupEntry<TValue>> ToLookupEntryList<T, TValue>(this IEnumerable<T> items, Func<T, TValue> value, Func<T, string> displayText)
        {
            return items.Select(x => new LookupEntry<TValue>(value(x), displayText(x))).ToList();
        }

        public static List<LookupEntry<T>> ToLookupEntryList<T>(this IEnumerable<T> items, IValueFormatter formatter)
        {
            return items.Select(x => new LookupEntry<T>(x, formatter.Format(x, null))).ToList();
        }

        /// <summary>Shows at most the given number of rows when the list drops down.</summary>
        public static void UpdateRowCount(this RepositoryItemLookUpEdit properties, int maximum)
        {
            var count = (properties.DataSource as ICollection)?.Count ?? maximum;
            properties.DropDownRows = Math.Max(1, Math.Min(count, maximum));
        }

        /// <summary>Keeps a lookup editor's list in step with a bound list of lookup entries.</summary>
        public class RepositoryItemLookUpEditManager
        {
            private readonly RepositoryItemLookUpEditBase _properties;
            private IBindingList _source;

            public RepositoryItemLookUpEditManager(RepositoryItemLookUpEditBase properties)
            {
                _properties = properties;
            }

            public void BindLookupEditSource(IBindingList source)
            {
                Unsubscribe();
                _source = source;
                _properties.FormatForLookupEntry();
                _properties.DataSource = source;
                source.ListChanged += Source_ListChanged;
            }

            public void Unsubscribe()
            {
                if (_source != null)
                    _source.ListChanged -= Source_ListChanged;
                _source = null;
            }

            private void Source_ListChanged(object sender, ListChangedEventArgs e)
            {
                _properties.DataSource = _source;
            }

            public class NotInListEventArgs : EventArgs
            {
                public NotInListEventArgs(object value, string displayText)
                {
                    Value = value;
                    DisplayText = displayText;
                }

                public object Value { get; private set; }

                public string DisplayText { get; set; }
            }
        }
    }
}

namespace Garvanex.Controls
{
    public interface ILookupEntry
    {
        object Value { get; }

        string DisplayText { get; }
    }

    /// <summary>One entry of a lookup list: the value it stands for and the text shown.</summary>
    public class LookupEntry<T> : ILookupEntry
    {
        public LookupEntry(T value, string displayText)
        {
            Value = value;
            DisplayText = displayText;
        }

        public T Value { get; private set; }

        public string DisplayText { get; private set; }

        object ILookupEntry.Value => Value;

        public override string ToString()
        {
            return DisplayText;
        }
    }
}

namespace Garvanex.Controls.Helpers
{
    /// <summary>
    /// Shows the validation errors of a view model (DataSource) beside the controls of the view that are bound to it: an
    /// error icon at the control's right edge, with the messages as its tool tip.
    /// </summary>
    public class DxPropertyErrorManager : IDisposable
    {
        private readonly System.Windows.Forms.Control _owner;
        private readonly Dictionary<System.Windows.Forms.Control, System.Windows.Forms.PictureBox> _icons = new Dictionary<System.Windows.Forms.Control, System.Windows.Forms.PictureBox>();
        private readonly System.Windows.Forms.ToolTip _toolTip = new System.Windows.Forms.ToolTip { ShowAlways = true };
        private Garvanex.Infrastructure.Bindings.ValidatableViewModel _dataSource;

        public DxPropertyErrorManager(System.Windows.Forms.Control owner)
        {
            _owner = owner;
        }

        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                if (_dataSource != null)
                    _dataSource.PropertyChanged -= DataSource_PropertyChanged;
                _dataSource = value as Garvanex.Infrastructure.Bindings.ValidatableViewModel;
                if (_dataSource != null)
                    _dataSource.PropertyChanged += DataSource_PropertyChanged;
                Refresh();
            }
        }

        public void Dispose()
        {
            DataSource = null;
            foreach (var icon in _icons.Values)
                icon.Dispose();
            _toolTip.Dispose();
        }

        private void DataSource_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Shows beside each control of the owner's bindings the rules that fail on the property it is bound to, where that
        /// property belongs to the data source or one of its sub-models.
        /// </summary>
        private void Refresh()
        {
            if (_dataSource == null)
            {
                foreach (var control in _icons.Keys.ToList())
                    SetError(control, string.Empty);
                return;
            }
            var bindings = (_owner as Garvanex.Controls.Controls.GarvanexXtraView)?.ControlBindings;
            if (bindings == null)
                return;
            foreach (var bound in bindings.BoundProperties)
            {
                if (bound.Item2 is Garvanex.Infrastructure.Bindings.ValidatableViewModel model && _dataSource.Covers(model))
                    SetError(bound.Item1, string.Join(Environment.NewLine, model.GetErrors(bound.Item3).Select(x => x.Message)));
            }
        }

        /// <summary>
        /// The icon goes inside the control (left of a drop-down button): a control of its own beside it would be moved by
        /// the layout panels the views are made of.
        /// </summary>
        private void SetError(System.Windows.Forms.Control control, string error)
        {
            if (!_icons.TryGetValue(control, out var icon))
            {
                if (string.IsNullOrEmpty(error))
                    return;
                var button = control is System.Windows.Forms.ComboBox || control is System.Windows.Forms.DateTimePicker ? System.Windows.Forms.SystemInformation.VerticalScrollBarWidth : 0;
                icon = new System.Windows.Forms.PictureBox
                {
                    Image = System.Drawing.SystemIcons.Error.ToBitmap(),
                    SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage,
                    Bounds = new System.Drawing.Rectangle(control.ClientSize.Width - button - 18, (control.ClientSize.Height - 16) / 2, 16, 16),
                    Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right
                };
                control.Controls.Add(icon);
                _icons.Add(control, icon);
            }
            icon.Visible = !string.IsNullOrEmpty(error);
            _toolTip.SetToolTip(icon, error);
        }
    }
}
