// Stand-in for DevExpress.XtraGrid (DevExpress WinForms, not served by any registry): GridControl is a
// DataGridView bound to the view's list, GridView holds the columns, options, appearance and the cell events the
// product's code handles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode
    {
        Default,
        Value,
        DisplayText,
        Custom
    }

    /// <summary>The grid control: a DataGridView that shows its MainView's columns over DataSource.</summary>
    public class GridControl : DataGridView, ISupportInitialize
    {
        private GridView _mainView;

        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            BackgroundColor = SystemColors.Window;
            BorderStyle = BorderStyle.None;
        }

        public GridView MainView
        {
            get { return _mainView; }
            set
            {
                _mainView = value;
                if (value != null)
                    value.GridControl = this;
            }
        }

        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                if (base.DataSource is IBindingList old)
                    old.ListChanged -= List_ListChanged;
                base.DataSource = value;
                if (value is IBindingList list)
                    list.ListChanged += List_ListChanged;
                _mainView?.RaiseDataManagerReset();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.Reset)
                _mainView?.RaiseDataManagerReset();
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool ReadOnly { get; set; }
        public bool AllowEdit { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool FixedWidth { get; set; }
    }

    /// <summary>One column of a GridView, shown as a DataGridView column for its FieldName.</summary>
    public class GridColumn
    {
        private bool _visible = true;
        private RepositoryItem _columnEdit;

        public GridColumn()
        {
            OptionsColumn = new OptionsColumn();
            AppearanceCell = new AppearanceObject();
            AppearanceHeader = new AppearanceObject();
        }

        private string _caption;
        private int _width = 75;

        public string FieldName { get; set; }
        public object Tag { get; set; }

        public string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;
                if (GridViewColumn != null)
                    GridViewColumn.HeaderText = value;
            }
        }

        public int Width
        {
            get { return _width; }
            set
            {
                _width = value;
                if (GridViewColumn != null)
                    GridViewColumn.Width = value;
            }
        }
        /// <summary>
        /// VisibleIndex is only stored, so setting it neither reorders nor hides the column,
        /// whereas DevExpress moves the column to that position and hides it at -1.
        /// </summary>
        public int VisibleIndex { get; set; }
        public ColumnSortMode SortMode { get; set; }
        public OptionsColumn OptionsColumn { get; private set; }
        public AppearanceObject AppearanceCell { get; private set; }
        public AppearanceObject AppearanceHeader { get; private set; }
        public GridView View { get; internal set; }

        public RepositoryItem ColumnEdit
        {
            get { return _columnEdit; }
            set
            {
                _columnEdit = value;
                View?.RebuildColumn(this);
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                if (GridViewColumn != null)
                    GridViewColumn.Visible = value;
            }
        }

        internal DataGridViewColumn GridViewColumn { get; set; }
    }

    public class GridColumnCollection : IEnumerable
    {
        private readonly List<GridColumn> _columns = new List<GridColumn>();
        private readonly GridView _view;

        internal GridColumnCollection(GridView view)
        {
            _view = view;
        }

        public int Count => _columns.Count;

        public GridColumn this[int index] => _columns[index];

        public GridColumn this[string fieldName] => _columns.Find(x => x.FieldName == fieldName);

        public GridColumn Add(GridColumn column)
        {
            column.View = _view;
            column.VisibleIndex = _columns.Count;
            _columns.Add(column);
            _view.RebuildColumn(column);
            return column;
        }

        public IEnumerator GetEnumerator()
        {
            return _columns.GetEnumerator();
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(GridColumn column, int listSourceRowIndex, object value, string displayText)
        {
            Column = column;
            ListSourceRowIndex = listSourceRowIndex;
            Value = value;
            DisplayText = displayText;
        }

        public GridColumn Column { get; private set; }
        public int ListSourceRowIndex { get; private set; }
        public object Value { get; private set; }
        public string DisplayText { get; set; }
    }

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(int rowHandle, GridColumn column, object cellValue, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
            Appearance = appearance;
        }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object CellValue { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public bool Handled { get; set; }
    }

    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem repositoryItem)
        {
            RowHandle = rowHandle;
            Column = column;
            RepositoryItem = repositoryItem;
        }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public RepositoryItem RepositoryItem { get; set; }
    }

    public class ColumnView : Component
    {
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class RowCellClickEventArgs : MouseEventArgs
    {
        public RowCellClickEventArgs(int rowHandle, GridColumn column, MouseButtons button, int clicks, int x, int y) : base(button, clicks, x, y, 0)
        {
            RowHandle = rowHandle;
            Column = column;
        }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public bool Handled { get; set; }
    }

    public class GridViewAppearances
    {
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
    }

    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowSort { get; set; } = true;
    }

    public class GridOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; } = true;
    }

    public class GridOptionsFilter
    {
        public bool AllowFilterEditor { get; set; } = true;
    }

    public class GridOptionsFind
    {
        public bool AllowFindPanel { get; set; } = true;
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool ShowSplitItem { get; set; } = true;
    }

    public class GridOptionsNavigation
    {
        public bool UseTabKey { get; set; } = true;
    }

    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
        public bool MultiSelect { get; set; }
    }

    public class GridOptionsView
    {
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public DefaultBoolean ShowHorizontalLines { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public DefaultBoolean ShowVerticalLines { get; set; }
        public bool ColumnAutoWidth { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
    }

    /// <summary>
    /// The view over a GridControl: columns, options, appearance, row access and the display, draw, edit and click
    /// events. Row handles are list indexes, since the stand-in neither sorts nor groups.
    /// </summary>
    public class GridView : ColumnView, ISupportInitialize
    {
        private GridControl _grid;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
        }

        public GridColumnCollection Columns { get; private set; }
        /// <summary>
        /// The view's appearances, HotTrackBackColor, MinRowHeight and every option except
        /// OptionsView.ColumnAutoWidth are only stored, so the grid's look comes from the
        /// DataGridView settings in GridControl's constructor.
        /// </summary>
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public Color HotTrackBackColor { get; set; }
        public int MinRowHeight { get; set; }

        public GridControl GridControl
        {
            get { return _grid; }
            internal set
            {
                _grid = value;
                _grid.CellFormatting += Grid_CellFormatting;
                _grid.CellClick += Grid_CellClick;
                _grid.CellPainting += Grid_CellPainting;
                foreach (GridColumn column in Columns)
                    RebuildColumn(column);
            }
        }

        public int RowCount => _grid?.Rows.Count ?? 0;

        public event EventHandler<CustomColumnDisplayTextEventArgs> CustomColumnDisplayText;
        public event EventHandler<RowCellCustomDrawEventArgs> CustomDrawCell;
        public event EventHandler<CustomRowCellEditEventArgs> CustomRowCellEdit;
        public event EventHandler<RowCellClickEventArgs> RowCellClick;
        public event EventHandler DataManagerReset;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public object GetRow(int rowHandle)
        {
            // Only a DataSource that is an IList gives rows here, so a DataTable, which is not
            // one, gives null, whereas DevExpress returns its DataRowView.
            var list = _grid?.DataSource as IList;
            return list != null && rowHandle >= 0 && rowHandle < list.Count ? list[rowHandle] : null;
        }

        public int GetRowHandle(int listSourceRowIndex)
        {
            return listSourceRowIndex;
        }

        public void BestFitColumns()
        {
            if (_grid != null && _grid.Columns.Count > 0 && !OptionsView.ColumnAutoWidth)
                _grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
        }

        public void RefreshData()
        {
            // This only repaints and does not reread the list, so items added to or removed from a
            // plain List do not show, whereas DevExpress reloads the data.
            _grid?.Invalidate();
        }

        internal void RaiseDataManagerReset()
        {
            DataManagerReset?.Invoke(this, EventArgs.Empty);
        }

        internal void RebuildColumn(GridColumn column)
        {
            if (_grid == null)
                return;
            if (column.GridViewColumn != null)
                _grid.Columns.Remove(column.GridViewColumn);
            DataGridViewColumn gridColumn = column.ColumnEdit is RepositoryItemCheckEdit
                ? new DataGridViewCheckBoxColumn()
                : new DataGridViewTextBoxColumn();
            gridColumn.DataPropertyName = column.FieldName;
            gridColumn.Name = column.FieldName;
            gridColumn.HeaderText = column.Caption;
            gridColumn.Width = column.Width;
            gridColumn.Visible = column.Visible;
            // Every column is read-only whatever OptionsColumn.AllowEdit, OptionsBehavior.Editable
            // or ColumnEdit say, so no cell is edited in place, whereas an editable DevExpress
            // view edits its cells.
            gridColumn.ReadOnly = true;
            // ColumnAutoWidth is read only when a column is built, so changing it later leaves
            // existing columns as they are, whereas DevExpress lays the columns out again at once.
            gridColumn.AutoSizeMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.NotSet;
            gridColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            gridColumn.Tag = column;
            column.GridViewColumn = gridColumn;
            _grid.Columns.Add(gridColumn);
        }

        private GridColumn ColumnAt(int index)
        {
            return index >= 0 && index < _grid.Columns.Count ? _grid.Columns[index].Tag as GridColumn : null;
        }

        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var column = ColumnAt(e.ColumnIndex);
            if (column == null || e.RowIndex < 0 || column.ColumnEdit is RepositoryItemCheckEdit)
                return;
            var edit = new CustomRowCellEditEventArgs(e.RowIndex, column, column.ColumnEdit);
            CustomRowCellEdit?.Invoke(this, edit);
            var text = Convert.ToString(e.Value);
            // A progress-bar editor is shown as text only, so a value of 42 reads "42 %", whereas
            // DevExpress draws a bar in the cell.
            if (edit.RepositoryItem is RepositoryItemProgressBar)
                text = text + " %";
            var args = new CustomColumnDisplayTextEventArgs(column, e.RowIndex, e.Value, text);
            CustomColumnDisplayText?.Invoke(this, args);
            e.Value = args.DisplayText;
            e.FormattingApplied = true;
            // Only the Center and Far horizontal alignments of AppearanceCell are applied, and its
            // colours, font, vertical alignment and wrapping are never read. DevExpress uses those
            // settings when their Use options are set.
            var alignment = column.AppearanceCell.TextOptions.HAlignment;
            if (alignment == HorzAlignment.Center)
                e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            else if (alignment == HorzAlignment.Far)
                e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }

        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            var column = ColumnAt(e.ColumnIndex);
            if (column == null || e.RowIndex < 0 || CustomDrawCell == null)
                return;
            var appearance = new AppearanceObject { BackColor = e.CellStyle.BackColor, ForeColor = e.CellStyle.ForeColor, Font = e.CellStyle.Font };
            // Handled is ignored, so the handler can change colours and font but the DataGridView
            // always paints the cell, whereas DevExpress skips its own painting when Handled is
            // set.
            CustomDrawCell(this, new RowCellCustomDrawEventArgs(e.RowIndex, column, e.Value, appearance));
            e.CellStyle.BackColor = appearance.BackColor;
            e.CellStyle.ForeColor = appearance.ForeColor;
            if (appearance.Font != null)
                e.CellStyle.Font = appearance.Font;
        }

        private void Grid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            var column = ColumnAt(e.ColumnIndex);
            if (e.RowIndex < 0 || column == null)
                return;
            // The arguments always report one left click at 0,0, and Handled is not read, whereas
            // DevExpress passes the real button, click count and location.
            RowCellClick?.Invoke(this, new RowCellClickEventArgs(e.RowIndex, column, MouseButtons.Left, 1, 0, 0));
            _grid.InvalidateRow(e.RowIndex);
        }
    }
}

namespace DevExpress.XtraGrid.Menu
{
    public class GridViewMenu : DevExpress.Utils.Menu.DXPopupMenu
    {
    }
}

namespace DevExpress.XtraGrid.Registrator
{
    public class GridInfoRegistrator
    {
    }
}
