/*
 * Shows an ItemTable's items in a WinForms ListView, one row per item in the table's order, each
 * indented by the number of ParentId links that lead up from it. Setting ViewModel subscribes to
 * the table's ListChanged and rebuilds. A change that leaves the same items in the same order only
 * rewrites cell texts and check marks, while any other change rebuilds the rows and columns. The
 * _updating flag marks the control's own check box writes so that List_ItemChecked ignores them. A
 * user's check goes through SetSelected, which sets IsSelected on the item and its checkable
 * descendants and then refreshes every row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.ArchiveBackupWizard
{
    /// <summary>The kind of icon a row of the tracks list shows.</summary>
    public enum ImageType
    {
        None = 0,
        Folder = 1,
        Archive = 2,
        TrackE = 3,
        Stream = 4,
        File = 5
    }

    /// <summary>
    /// The tree of folders, channels, tracks, streams and files of an ItemTable, one row each, indented under its
    /// parent. With ShowSelection a check box selects a row and the rows under it; the other Show* properties pick the
    /// columns.
    /// </summary>
    public class TracksListView : UserControl
    {
        /// <summary>
        /// Details view with full-row selection and a header that cannot be clicked; HideSelection
        /// false keeps the selected row highlighted when the list loses focus.
        /// </summary>
        private readonly ListView _list = new ListView
        {
            Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.Nonclickable, HideSelection = false
        };
        private ItemTable _viewModel;
        /// <summary>
        /// Snapshot of the items as of the last Rebuild, in row order; Rows exposes it, and
        /// Descendants and Depth search only it, so parents are looked up among shown items alone.
        /// </summary>
        private List<BaseTableItem> _shown = new List<BaseTableItem>();
        /// <summary>
        /// True while the control itself writes rows, so that Checked changes it makes do not come
        /// back through List_ItemChecked into SetSelected.
        /// </summary>
        private bool _updating;

        public TracksListView()
        {
            _list.ItemChecked += List_ItemChecked;
            Controls.Add(_list);
        }

        public bool AutoExpand { get; set; }
        public bool ShowSelection { get; set; }
        public bool ShowServer { get; set; }
        public bool ShowSize { get; set; }
        public bool ShowProgress { get; set; }
        public bool ShowStatus { get; set; }
        public bool ShowHResult { get; set; }

        /// <summary>
        /// Keeps the property out of the designer's property grid and out of the code the designer
        /// generates.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ItemTable ViewModel
        {
            get { return _viewModel; }
            set
            {
                // Detaches from the old table first, so that its changes no longer reach this
                // control; a null value leaves an empty list after Rebuild.
                if (_viewModel != null)
                    _viewModel.Items.ListChanged -= Items_ListChanged;
                _viewModel = value;
                if (_viewModel != null)
                    _viewModel.Items.ListChanged += Items_ListChanged;
                Rebuild();
            }
        }

        /// <summary>The rows shown now, in order.</summary>
        public IReadOnlyList<BaseTableItem> Rows => _shown;

        private void Items_ListChanged(object sender, ListChangedEventArgs e)
        {
            // ListChanged may be raised off the UI thread; BeginInvoke queues the same handler on
            // the UI thread and returns without waiting.
            if (InvokeRequired)
            {
                BeginInvoke((Action)(() => Items_ListChanged(sender, e)));
                return;
            }
            // Compares the current items with the snapshot in order: for [A, B] against [A, B]
            // with only B's values changed, just the texts are refreshed; for [A, C] or [B, A] the
            // rows are rebuilt.
            var items = _viewModel?.Items.ToList() ?? new List<BaseTableItem>();
            if (items.SequenceEqual(_shown))
                RefreshRows();
            else
                Rebuild();
        }

        private void Rebuild()
        {
            // Held for the whole rebuild so that check marks set by RefreshRows raise no selection
            // changes; finally clears it even if building throws.
            _updating = true;
            try
            {
                _list.BeginUpdate();
                _list.Items.Clear();
                _list.Columns.Clear();
                _list.CheckBoxes = ShowSelection;
                // Title is always the first column, and the others follow in the same order in
                // which RefreshRows builds its cells, so cell i lands in column i.
                _list.Columns.Add("Title", 260);
                if (ShowServer) _list.Columns.Add("Server", 110);
                if (ShowSize) _list.Columns.Add("Size", 80, HorizontalAlignment.Right);
                if (ShowProgress) _list.Columns.Add("Progress", 70, HorizontalAlignment.Right);
                if (ShowStatus) _list.Columns.Add("Status", 90);
                if (ShowHResult) _list.Columns.Add("Result", 90);
                _shown = _viewModel?.Items.ToList() ?? new List<BaseTableItem>();
                foreach (var item in _shown)
                {
                    // Tag keeps the item so that handlers get it back from the row.
                    var row = new ListViewItem { Tag = item, IndentCount = Depth(item) };
                    // A new row already has one subitem for its own text, so adding one fewer than
                    // the column count gives one subitem per column; Title, Size and Status give
                    // three columns and two added subitems.
                    for (var i = 1; i < _list.Columns.Count; i++)
                        row.SubItems.Add(string.Empty);
                    _list.Items.Add(row);
                }
                RefreshRows();
            }
            finally
            {
                _list.EndUpdate();
                _updating = false;
            }
        }

        private void RefreshRows()
        {
            // Saves the flag rather than clearing it: called from Rebuild it must stay true until
            // Rebuild's finally; called from SetSelected or ListChanged it returns to false.
            var wasUpdating = _updating;
            _updating = true;
            try
            {
                foreach (ListViewItem row in _list.Items)
                {
                    var item = (BaseTableItem)row.Tag;
                    // Two spaces per indent level go before the title besides IndentCount; a depth
                    // of 2 gives four spaces.
                    var cells = new List<string> { new string(' ', 2 * row.IndentCount) + item.Title };
                    if (ShowServer) cells.Add(item.Server ?? string.Empty);
                    if (ShowSize) cells.Add(item.SelectedSize?.FormatWith(UiGlobals.FormaterCollection.BinaryBytesFormatter) ?? string.Empty);
                    // Progress is written with no decimals and a " %" suffix; a null Progress
                    // gives an empty cell because the null text plus the empty string is empty.
                    if (ShowProgress) cells.Add(item.Progress?.ToString("0", CultureInfo.CurrentCulture) + (item.Progress == null ? string.Empty : " %"));
                    if (ShowStatus) cells.Add(item.Status == null ? string.Empty : item.Status.FormatWith(UiGlobals.FormaterCollection.EnumDisplayNameFormatter));
                    if (ShowHResult) cells.Add(item.HResult == null ? string.Empty : item.HResult.Value.FormatWith(UiGlobals.FormaterCollection.HexFormatter));
                    for (var i = 0; i < cells.Count; i++)
                    {
                        // Writes only the texts that differ, leaving unchanged cells untouched.
                        if (row.SubItems[i].Text != cells[i])
                            row.SubItems[i].Text = cells[i];
                    }
                    // Check marks follow IsSelected only when check boxes are shown.
                    if (ShowSelection && row.Checked != item.IsSelected)
                        row.Checked = item.IsSelected;
                }
            }
            finally
            {
                _updating = wasUpdating;
            }
        }

        /// <summary>Selects or clears the row and the rows under it (those that can be checked).</summary>
        public void SetSelected(BaseTableItem item, bool selected)
        {
            // Collects the item and every descendant before changing any of them, then keeps only
            // those that can be checked; the rest keep their IsSelected.
            foreach (var row in new[] { item }.Concat(Descendants(item)).Where(x => x.CanCheck()).ToList())
                row.IsSelected = selected;
            RefreshRows();
        }

        private void List_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (_updating)
                return;
            var item = (BaseTableItem)e.Item.Tag;
            // A row that cannot be checked has the user's toggle undone by restoring its box to
            // IsSelected, with _updating set so that this reset does not come back here.
            if (!item.CanCheck())
            {
                _updating = true;
                e.Item.Checked = item.IsSelected;
                _updating = false;
                return;
            }
            SetSelected(item, e.Item.Checked);
        }

        private IEnumerable<BaseTableItem> Descendants(BaseTableItem item)
        {
            // A child's ParentId must be the very same object as the parent's Id, not just an
            // equal value. Children are yielded depth first, each before its own children.
            foreach (var child in _shown.Where(x => ReferenceEquals(x.ParentId, item.Id)))
            {
                yield return child;
                foreach (var grandChild in Descendants(child))
                    yield return grandChild;
            }
        }

        private int Depth(BaseTableItem item)
        {
            var depth = 0;
            var parent = item.ParentId;
            // Walks up through the shown items and stops at a null parent or at a parent id not
            // found among them, or after 16 steps, which also ends a loop of parent links; a file
            // under a stream under a track under a root folder gets depth 3.
            while (parent != null && depth < 16)
            {
                depth++;
                parent = _shown.FirstOrDefault(x => ReferenceEquals(x.Id, parent))?.ParentId;
            }
            return depth;
        }
    }
}
