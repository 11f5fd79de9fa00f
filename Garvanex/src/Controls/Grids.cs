/*
 * Rows of a table view model sit in a BindingList that TableView hands to its grid as DataSource
 * when a view model is bound, and takes away when it is unbound. GridViewBinder adds a column to
 * its GridView for each property expression, with an editor picked by column type. Each column
 * comes back as a GridColumnBinder whose chained calls set alignment, sorting, read-only state and
 * formatting. The binder's display-text handler applies each column's formatter as cells are
 * drawn. GridViewExtensions chain view options the same way, and IconEx wraps a resized system
 * icon.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq.Expressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Grids.Data;
using Garvanex.Controls.Grids.Helpers;
using Garvanex.Controls.UserControls;
using Garvanex.Data.Formatters;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Views.Grids;

namespace Garvanex.Views.Grids
{
    /// <summary>
    /// Lets TableView reach the rows without knowing the row type T.
    /// </summary>
    public interface IGridViewModel
    {
        IBindingList Items { get; }
    }

    /// <summary>A table's view model: its rows in a BindingList that the grid shows.</summary>
    public class BaseGridViewModel<T> : ViewModel, IGridViewModel
    {
        public BaseGridViewModel()
        {
            Items = new BindingList<T>();
        }

        public BindingList<T> Items { get; private set; }

        /// <summary>
        /// The explicit implementation exposes the same list as non-generic IBindingList, which is
        /// what TableView assigns to the grid.
        /// </summary>
        IBindingList IGridViewModel.Items => Items;

        public void Refresh()
        {
            // ResetBindings raises a ListChanged reset, so a grid bound to Items rereads every row
            // rather than a single changed one.
            Items.ResetBindings();
        }
    }

    /// <summary>A table's view model whose rows may carry validation.</summary>
    public class GridViewModel<T> : BaseGridViewModel<T>
    {
    }

    /// <summary>A table row with validation rules.</summary>
    public class ValidatableGridItem : ValidatableViewModel
    {
    }
}

namespace Garvanex.Controls.Grids.Data
{
    public enum GridColumnType
    {
        TextBox,
        Checkbox,
        ProgressBar
    }
}

namespace Garvanex.Controls.Grids.CustomGrid
{
    /// <summary>A grid column that may format its values and compare them for sorting.</summary>
    public class GarvanexGridColumn : GridColumn
    {
        public IValueFormatter Formatter { get; set; }

        public IComparer Comparer { get; set; }
    }

    public class GarvanexGridView : GridView
    {
    }
}

namespace Garvanex.Controls.Grids.Helpers
{
    /// <summary>Builds a table's columns from the rows' properties, with a fluent GridColumnBinder per column.</summary>
    public class GridViewBinder
    {
        private readonly GridView _view;

        public GridViewBinder(GridView view)
        {
            _view = view;
            // Runs for every displayed cell; only a GarvanexGridColumn with a Formatter gets new
            // text, using the current culture, and other columns keep the grid's own text. Each
            // binder made on the same view adds one more handler.
            _view.CustomColumnDisplayText += (s, e) =>
            {
                if (e.Column is GarvanexGridColumn column && column.Formatter != null)
                    e.DisplayText = column.Formatter.Format(e.Value, CultureInfo.CurrentCulture);
            };
        }

        public GridColumnBinder AddColumn(Func<GridViewBinder, GridColumnBinder> build)
        {
            return build(this);
        }

        /// <summary>
        /// Only an exact bool picks a check box: x =&gt; x.Active with bool gives Checkbox, while
        /// bool? or int give TextBox.
        /// </summary>
        public GridColumnBinder NewColumn<TItem, TValue>(string caption, int width, Expression<Func<TItem, TValue>> propertyExpression)
        {
            return NewColumn(typeof(TValue) == typeof(bool) ? GridColumnType.Checkbox : GridColumnType.TextBox, caption, width, propertyExpression);
        }

        public GridColumnBinder NewColumn<TItem, TValue>(GridColumnType columnType, string caption, int width, Expression<Func<TItem, TValue>> propertyExpression)
        {
            // The body must be a plain member access such as x => x.Name; a body wrapped in a
            // conversion or a call is not a MemberExpression and the cast throws. x => x.A.B
            // yields only "B" as FieldName.
            var column = new GarvanexGridColumn
            {
                FieldName = ((MemberExpression)propertyExpression.Body).Member.Name,
                Caption = caption,
                Width = width,
                ColumnEdit = GridColumnBinder.CreateColumnEdit(columnType)
            };
            // Columns are added as they are built, so the order of NewColumn calls is the order of
            // the columns.
            _view.Columns.Add(column);
            return new GridColumnBinder(column);
        }

        public GridColumnBinder NewTextColumn<TItem, TValue>(string caption, int width, Expression<Func<TItem, TValue>> propertyExpression)
        {
            return NewColumn(GridColumnType.TextBox, caption, width, propertyExpression);
        }
    }

    public class GridColumnBinder
    {
        public GridColumnBinder(GarvanexGridColumn column)
        {
            GridColumn = column;
        }

        public GarvanexGridColumn GridColumn { get; private set; }

        /// <summary>
        /// Each call makes a new repository item; a value outside the enum falls to a text edit.
        /// </summary>
        public static RepositoryItem CreateColumnEdit(GridColumnType columnType)
        {
            switch (columnType)
            {
                case GridColumnType.Checkbox: return new RepositoryItemCheckEdit();
                case GridColumnType.ProgressBar: return new RepositoryItemProgressBar();
                default: return new RepositoryItemTextEdit();
            }
        }

        public GridColumnBinder FormatWith(IValueFormatter formatter)
        {
            GridColumn.Formatter = formatter;
            return this;
        }

        /// <summary>
        /// Stores the comparer on the column and sets its sort mode, which defaults to
        /// ColumnSortMode.Default.
        /// </summary>
        public GridColumnBinder CompareWith(IComparer comparer, ColumnSortMode columnSortMode = ColumnSortMode.Default)
        {
            GridColumn.Comparer = comparer;
            GridColumn.SortMode = columnSortMode;
            return this;
        }

        public GridColumnBinder AlignText(HorzAlignment horzal)
        {
            GridColumn.AppearanceCell.TextOptions.HAlignment = horzal;
            // Without UseTextOptions set, the alignment in TextOptions is not applied to the
            // cells.
            GridColumn.AppearanceCell.Options.UseTextOptions = true;
            return this;
        }

        public GridColumnBinder Readonly()
        {
            GridColumn.OptionsColumn.ReadOnly = true;
            return this;
        }

        public GridColumnBinder Sort(bool allowSort)
        {
            GridColumn.OptionsColumn.AllowSort = allowSort;
            return this;
        }

        /// <summary>
        /// Lets a caller run any extra step on the binder without breaking the chain.
        /// </summary>
        public GridColumnBinder Do(Action<GridColumnBinder> action)
        {
            action(this);
            return this;
        }
    }

    public static class GridViewExtensions
    {
        /// <summary>
        /// Hides the group panel and row indicator and turns off grouping and filtering by the
        /// user.
        /// </summary>
        public static GridView DefaultUi(this GridView view)
        {
            view.OptionsView.ShowGroupPanel = false;
            view.OptionsView.ShowIndicator = false;
            view.OptionsCustomization.AllowGroup = false;
            view.OptionsCustomization.AllowFilter = false;
            return view;
        }

        public static GridView SingleSelect(this GridView view)
        {
            view.OptionsSelection.MultiSelect = false;
            return view;
        }

        public static GridView Readonly(this GridView view)
        {
            view.OptionsBehavior.Editable = false;
            return view;
        }

        /// <summary>
        /// Only columns already in the view are changed, so call this after the columns are added.
        /// Only the first letter is raised, in the current culture: "name" becomes "Name"; null or
        /// empty captions are skipped.
        /// </summary>
        public static GridView CapitalizeColumnCaptions(this GridView view)
        {
            foreach (GridColumn column in view.Columns)
            {
                if (!string.IsNullOrEmpty(column.Caption))
                    column.Caption = char.ToUpper(column.Caption[0], CultureInfo.CurrentCulture) + column.Caption.Substring(1);
            }
            return view;
        }

        public static GridView ColumnAutoWidth(this GridView view, bool autoWidth)
        {
            view.OptionsView.ColumnAutoWidth = autoWidth;
            return view;
        }
    }
}

namespace Garvanex.Controls.Grids
{
    /// <summary>A view showing a grid view model's rows in a grid, under an optional header.</summary>
    public class TableView : GarvanexXtraView
    {
        protected GridControl _grid;
        protected GarvanexGridView _gridView;
        protected GarvanexViewHeaderControl _header;

        public TableView()
        {
            // The header starts hidden and is given no Dock here.
            _header = new GarvanexViewHeaderControl { Visible = false, Name = "_header" };
            _gridView = new GarvanexGridView();
            _grid = new GridControl { Dock = DockStyle.Fill, Name = "_grid" };
            _grid.MainView = _gridView;
            GridViewBinder = new GridViewBinder(_gridView);
            Controls.Add(_grid);
            Controls.Add(_header);
            // These handlers run before BindViewModel, so a subclass finds the grid already filled
            // there; a view model that is not an IGridViewModel leaves DataSource null.
            ViewModelBinding += (s, e) => _grid.DataSource = (ViewModel as IGridViewModel)?.Items;
            // Runs before UnbindViewModel clears the control bindings.
            ViewModelUnbinding += (s, e) => _grid.DataSource = null;
        }

        public GridViewBinder GridViewBinder { get; private set; }
    }
}

namespace Garvanex.Drawing
{
    /// <summary>A system icon at a given size.</summary>
    public sealed class IconEx : IDisposable
    {
        /// <summary>
        /// The names match System.Drawing.SystemIcons, which this nested enum hides inside the
        /// class, so GetIcon spells out the full namespace.
        /// </summary>
        public enum SystemIcons
        {
            Application,
            Error,
            Information,
            Question,
            Shield,
            Warning
        }

        public IconEx(SystemIcons icon, Size size)
        {
            // The resized Icon is a new object owned by IconEx and freed in Dispose; the shared
            // system icon it came from is not disposed.
            Icon = new Icon(GetIcon(icon), size);
        }

        public Icon Icon { get; private set; }

        public void Dispose()
        {
            Icon.Dispose();
        }

        private static Icon GetIcon(SystemIcons icon)
        {
            switch (icon)
            {
                case SystemIcons.Error: return System.Drawing.SystemIcons.Error;
                case SystemIcons.Information: return System.Drawing.SystemIcons.Information;
                case SystemIcons.Question: return System.Drawing.SystemIcons.Question;
                case SystemIcons.Shield: return System.Drawing.SystemIcons.Shield;
                case SystemIcons.Warning: return System.Drawing.SystemIcons.Warning;
                // Covers Application and any value outside the enum.
                default: return System.Drawing.SystemIcons.Application;
            }
        }
    }
}
