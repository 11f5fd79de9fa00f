using System.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Garvanex.Wizards.Wizards.HardwareWizard
{
	public partial class GpuTableView
	{
		/// <summary>
		/// A click on a check box cell flips the request behind it: decoding where the card can decode, H.265 where it
		/// decodes and can decode H.265, and testing unless the card is tested anyway. The row then tells its table.
		/// </summary>
		private void _gridView_RowCellClick( object sender, RowCellClickEventArgs e )
		{
			var me = _gridView.GetRow( e.RowHandle ) as GpuTableItem;
			if( me == null || e.Column.OptionsColumn.ReadOnly || _mode == TableMode.TestProgress ) return;

			switch( e.Column.FieldName )
			{
				case nameof( GpuTableItem.IsDecoding ):
					if( !me.CanDecode ) return;
					me.IsDecodingRequested = !me.IsDecoding;
					break;
				case nameof( GpuTableItem.IsDecodingH265 ):
					if( !me.IsDecoding || !me.CanDecodeH265 ) return;
					me.IsDecodingH265Requested = !me.IsDecodingH265;
					break;
				case nameof( GpuTableItem.IsTesting ):
					if( me.IsForceTesting ) return;
					me.IsTestRequested = !me.IsTestRequested;
					break;
				default:
					return;
			}

			me.Update();
		}

		/// <summary>Check box cells the user cannot change are drawn grey.</summary>
		private void _gridView_CustomDrawCell( object sender, RowCellCustomDrawEventArgs e )
		{
			var me = _gridView.GetRow( e.RowHandle ) as GpuTableItem;
			if( me == null ) return;

			var locked = e.Column.FieldName == nameof( GpuTableItem.IsDecoding ) && !me.CanDecode
				|| e.Column.FieldName == nameof( GpuTableItem.IsDecodingH265 ) && !( me.IsDecoding && me.CanDecodeH265 )
				|| e.Column.FieldName == nameof( GpuTableItem.IsTesting ) && me.IsForceTesting;
			if( locked )
			{
				e.Appearance.BackColor = SystemColors.Control;
				e.Appearance.ForeColor = SystemColors.GrayText;
			}
		}
	}
}
