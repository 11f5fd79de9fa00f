using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;

namespace Garvanex.Wizards.BackupRestore
{
	partial class BackupRestoreStartView
	{
		#region Fields

		private GarvanexTableLayoutPanel _table;
		private GarvanexLabel _caption;
        private GarvanexCheckBox _backup;
        private GarvanexCheckBox _restore;
	    private IContainer components = null;

        #endregion Fields

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		// ReSharper disable once FunctionComplexityOverflow

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new Container();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(BackupRestoreStartView));
            this._table = new GarvanexTableLayoutPanel();
            this._caption = new GarvanexLabel();
            this._restore = new GarvanexCheckBox();
            this._backup = new GarvanexCheckBox();
            this._footer.SuspendLayout();
            ((ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._table.SuspendLayout();
            this.SuspendLayout();
            // 
            // _header
            // 
            componentResourceManager.ApplyResources(this._header, "_header");
            // 
            // _footer
            // 
            componentResourceManager.ApplyResources(this._footer, "_footer");
            // 
            // _footer.Panel
            // 
            componentResourceManager.ApplyResources(this._footer.Panel, "_footer.Panel");
            // 
            // _panel
            // 
            this._panel.Controls.Add(this._table);
            componentResourceManager.ApplyResources(this._panel, "_panel");
            // 
            // _table
            // 
            componentResourceManager.ApplyResources(this._table, "_table");
            this._table.BackColor = System.Drawing.Color.Transparent;
            this._table.Controls.Add(this._caption, 1, 1);
            this._table.Controls.Add(this._restore, 1, 3);
            this._table.Controls.Add(this._backup, 1, 2);
            this._table.Name = "_table";
            // 
            // _caption
            // 
            this._table.SetColumnSpan(this._caption, 2);
            this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.StronglyEmphasized;
            this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.CheckEdit;
            this._caption.Cursor = System.Windows.Forms.Cursors.Default;
            componentResourceManager.ApplyResources(this._caption, "_caption");
            this._caption.Name = "_caption";
            // 
            // _restore
            // 
            componentResourceManager.ApplyResources(this._restore, "_restore");
            this._restore.Checked = false;
            this._restore.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UseState;
            this._table.SetColumnSpan(this._restore, 2);
            this._restore.IsDescriptionVisible = true;
            this._restore.Name = "_restore";
            // 
            // _backup
            // 
            componentResourceManager.ApplyResources(this._backup, "_backup");
            this._backup.Checked = false;
            this._backup.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UseState;
            this._table.SetColumnSpan(this._backup, 2);
            this._backup.IsDescriptionVisible = true;
            this._backup.Name = "_backup";
            // 
            // $this
            // 
            componentResourceManager.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.IsExitVisible = false;
            this.IsPreviousVisible = false;
            this.Name = "BackupRestoreStartView";
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            ((ISupportInitialize)(this._panel)).EndInit();
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion Component Designer generated code
	}
}
