/*
 * Shows GPU items (GpuTableItem) in a grid whose visible columns depend on a Mode made of flag
 * values. The constructor binds the columns, tags most of them with the modes they belong to,
 * hooks grid events and then calls UpdateColumns. Setting Mode to a new value calls UpdateColumns
 * again. Two handlers work together on the TestProgress column: one picks a progress bar or a text
 * editor for each row, and the other swaps in the row's StatusText in TestProgress mode.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using Garvanex.Controls;
using Garvanex.Controls.Grids;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Grids.Data;
using Garvanex.Controls.Grids.Helpers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Tools.Formatters;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Garvanex.Views.Grids;
using Garvanex.Wizards.Properties;

#endregion

namespace Garvanex.Wizards.Wizards.HardwareWizard
{
	public partial class GpuTableView : TableView
	{
		/// <summary>
		/// Flags let a column's Tag name several modes at once. A tagged column is shown when its
		/// tag contains every bit of the current mode.
		/// </summary>
		[Flags]
		public enum TableMode
		{
			None 			= 0,
			View 			= 1,
			Status			= 2,
			Test			= 4,
			TestProgress	= 8
		}

		private TableMode _mode;
		private IContainer components;

		/// <summary>
		/// Both editors are created once and handed to every TestProgress cell by
		/// _gridView_CustomRowCellEdit, so no editor is made per cell.
		/// </summary>
		private readonly RepositoryItem _progressEdit = GridColumnBinder.CreateColumnEdit( GridColumnType.ProgressBar );
		private readonly RepositoryItem _textEdit = GridColumnBinder.CreateColumnEdit( GridColumnType.TextBox );

		public GpuTableView()
		{
			InitializeComponent();
			_gridView.DefaultUi();

			// The name column gets no Tag, so UpdateColumns never changes its visibility.
			GridViewBinder.AddColumn( binder => binder
				.NewColumn<GpuTableItem, string>( Resources.Table_GPU_Column, width: 200, propertyExpression: x => x.Name )
				.CompareWith( comparer: UiGlobals.Comparers.DefaultStringComparer, columnSortMode: ColumnSortMode.DisplayText )
				.Readonly().Sort( false ) );

			GridViewBinder.AddColumn( binder => binder
				.NewTextColumn<GpuTableItem, GpuStatus>( Resources.Table_Status_Column, width: 100, propertyExpression: x => x.Status )
				.FormatWith( UiGlobals.FormaterCollection.EnumDisplayNameFormatter ).CompareWith( comparer: UiGlobals.Comparers.DefaultStringComparer,
					columnSortMode: ColumnSortMode.DisplayText )
				.AlignText( horzal: HorzAlignment.Center ).Readonly().Sort( false )
				.Do( x => { x.GridColumn.Tag = TableMode.View | TableMode.Status | TableMode.Test; } ) );

			GridViewBinder.AddColumn( binder => binder
				.NewTextColumn<GpuTableItem, Codec[]>( Resources.Table_Codecs_Column, width: 100, propertyExpression: x => x.SupportedCodecs )
				.FormatWith( new ListFormatter( UiGlobals.FormaterCollection.EnumDisplayNameFormatter ) ).CompareWith( comparer: UiGlobals.Comparers.DefaultStringComparer,
					columnSortMode: ColumnSortMode.DisplayText )
				.AlignText( horzal: HorzAlignment.Center ).Readonly().Sort( false )
				.Do( x => { x.GridColumn.Tag = TableMode.View | TableMode.Status | TableMode.Test; } ) );

			// This column uses the same caption as the status column. In TestProgress mode the
			// status column hides and this one shows under the same heading.
			GridViewBinder.AddColumn( binder => binder
				.NewColumn<GpuTableItem, int>( GridColumnType.ProgressBar, Resources.Table_Status_Column, width: 100, propertyExpression: x => x.TestProgress ).Sort( false )
				.Do( x => { x.GridColumn.Tag = TableMode.TestProgress; } ) );

			GridViewBinder.AddColumn( binder => binder
				.NewColumn<GpuTableItem, bool>( GridColumnType.Checkbox, Resources.Table_H264_Column, width: 100,
					propertyExpression: x => x.IsDecoding )
				.Do( x => { x.GridColumn.OptionsColumn.ReadOnly = false; } )
				.Sort( false ).Do( x => { x.GridColumn.Tag = TableMode.View | TableMode.Status; } ) );

			GridViewBinder.AddColumn( binder => binder
				.NewColumn<GpuTableItem, bool>( GridColumnType.Checkbox, Resources.Table_H265_Column, width: 100,
					propertyExpression: x => x.IsDecodingH265 )
				.Do( x => { x.GridColumn.OptionsColumn.ReadOnly = false; } )
				.Sort( false ).Do( x => { x.GridColumn.Tag = TableMode.View | TableMode.Status; } ) );

			// Visible in Test and TestProgress modes. With Mode = Test, this, the status and the
			// codec columns show, while the two decoding checkbox columns hide.
			GridViewBinder.AddColumn( binder => binder
				.NewColumn<GpuTableItem, bool>( GridColumnType.Checkbox, Resources.Table_Test_Column, width: 100,
					propertyExpression: x => x.IsTesting )
				.Do( x => { x.GridColumn.OptionsColumn.ReadOnly = false; } )
				.Sort( false ).Do( x => { x.GridColumn.Tag = TableMode.Test | TableMode.TestProgress; } ) );

			_gridView.SingleSelect().Readonly().CapitalizeColumnCaptions().ColumnAutoWidth( true );
			_gridView.RowCellClick += _gridView_RowCellClick;
			_gridView.CustomDrawCell += _gridView_CustomDrawCell;
			_gridView.CustomColumnDisplayText += _gridView_CustomColumnDisplayText;
			_gridView.CustomRowCellEdit += _gridView_CustomRowCellEdit;


			// Widths are fitted now and fitted again whenever the data manager resets or a view
			// model is bound, because the content changes at those points.
			_gridView.BestFitColumns();
			_gridView.DataManagerReset += ( sender, e ) => { _gridView.BestFitColumns(); };
			ViewModelBound += ( sender, e ) => { _gridView.BestFitColumns(); };

			// _mode starts as None (0), and HasFlag(0) is true for any tag, so every tagged column
			// stays visible until Mode is set.
			UpdateColumns();
		}

		public TableMode Mode
		{
			get => _mode;
			set
			{
				// SetField returns false when the value is unchanged, and column visibility is
				// then left as it is.
				if( !PropertyChangedNotifier.SetField( ref _mode, value ) )
				{
					return;
				}
				UpdateColumns();
			}
		}

		private void _gridView_CustomColumnDisplayText( object sender, CustomColumnDisplayTextEventArgs e )
		{
			// The event supplies a list-source index, so it is mapped to a row handle before the
			// item is read.
			var rowHandle = _gridView.GetRowHandle( e.ListSourceRowIndex );
			var me = _gridView.GetRow( rowHandle ) as GpuTableItem;
			if( me == null ) return;

			// This is an equality check, not a flag test, so a combined mode such as Test |
			// TestProgress keeps the column's default text. A null StatusText shows as empty.
			if( e.Column.FieldName == "TestProgress" && _mode == TableMode.TestProgress )
			{
				e.DisplayText = me.StatusText ?? "";
			}
		}

		private void _gridView_CustomRowCellEdit( object sender, CustomRowCellEditEventArgs e )
		{
			var me = _gridView.GetRow( e.RowHandle ) as GpuTableItem;
			if( me == null ) return;

			if( e.Column.FieldName == "TestProgress" )
			{
				// Rows under test get the progress bar. Any other status gets the plain text
				// editor, so the cell can show text instead of a bar.
				if( me.TestStatus == GpuStatus.Testing )
				{
					e.RepositoryItem = _progressEdit;
				}
				else
				{
					e.RepositoryItem = _textEdit;

				}
			}
		}


		private void UpdateColumns()
		{
			foreach( GarvanexGridColumn col in _gridView.Columns )
			{
				if( col.Tag != null )
				{
					var mode = (TableMode)col.Tag;
					// With Mode = Status, a tag of View | Status | Test is shown and a tag of Test
					// | TestProgress is hidden.
					col.Visible = mode.HasFlag( _mode );
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			// Designer-created components are released before the base control cleans up.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Designer setup applies resources and makes the view non-editable, with no filtering,
		/// grouping, column moving or find panel. BeginInit and EndInit bracket the changes so they
		/// are applied together.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GpuTableView));
			((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
			this.SuspendLayout();
			// 
			// _grid
			// 
			resources.ApplyResources(this._grid, "_grid");
			// 
			// _gridView
			// 
			this._gridView.Appearance.FocusedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("_gridView.Appearance.FocusedRow.BackColor")));
			this._gridView.Appearance.FocusedRow.Options.UseBackColor = true;
			this._gridView.Appearance.HeaderPanel.Font = ((System.Drawing.Font)(resources.GetObject("_gridView.Appearance.HeaderPanel.Font")));
			this._gridView.Appearance.HeaderPanel.ForeColor = ((System.Drawing.Color)(resources.GetObject("_gridView.Appearance.HeaderPanel.ForeColor")));
			this._gridView.Appearance.HeaderPanel.Options.UseFont = true;
			this._gridView.Appearance.HeaderPanel.Options.UseForeColor = true;
			this._gridView.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("_gridView.Appearance.HideSelectionRow.BackColor")));
			this._gridView.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this._gridView.Appearance.Row.Font = ((System.Drawing.Font)(resources.GetObject("_gridView.Appearance.Row.Font")));
			this._gridView.Appearance.Row.Options.UseFont = true;
			this._gridView.Appearance.SelectedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("_gridView.Appearance.SelectedRow.BackColor")));
			this._gridView.Appearance.SelectedRow.Options.UseBackColor = true;
			this._gridView.HotTrackBackColor = System.Drawing.Color.Empty;
			this._gridView.MinRowHeight = 0;
			this._gridView.OptionsBehavior.Editable = false;
			this._gridView.OptionsBehavior.ReadOnly = true;
			this._gridView.OptionsCustomization.AllowColumnMoving = false;
			this._gridView.OptionsCustomization.AllowFilter = false;
			this._gridView.OptionsCustomization.AllowGroup = false;
			this._gridView.OptionsCustomization.AllowQuickHideColumns = false;
			this._gridView.OptionsDetail.EnableMasterViewMode = false;
			this._gridView.OptionsFilter.AllowFilterEditor = false;
			this._gridView.OptionsFind.AllowFindPanel = false;
			this._gridView.OptionsMenu.EnableFooterMenu = false;
			this._gridView.OptionsMenu.EnableGroupPanelMenu = false;
			this._gridView.OptionsMenu.ShowSplitItem = false;
			this._gridView.OptionsNavigation.UseTabKey = false;
			this._gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this._gridView.OptionsSelection.EnableAppearanceHideSelection = false;
			this._gridView.OptionsView.ShowGroupExpandCollapseButtons = false;
			this._gridView.OptionsView.ShowGroupPanel = false;
			this._gridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
			this._gridView.OptionsView.ShowIndicator = false;
			this._gridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;
			// 
			// _header
			// 
			resources.ApplyResources(this._header, "_header");
			// 
			// GpuTableView
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "RestorePointsTableView";
			((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
