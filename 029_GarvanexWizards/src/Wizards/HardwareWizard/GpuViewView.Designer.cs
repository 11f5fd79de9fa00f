namespace Garvanex.Wizards.Wizards.HardwareWizard {
	partial class GpuViewView {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this._listBorder = new Garvanex.Controls.UserControls.GarvanexBorder();
			this._gpuTableView = new Garvanex.Wizards.Wizards.HardwareWizard.GpuTableView();
			this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
			this.garvanexTableLayoutPanel2 = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
			this._elevate = new Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._cancel = new Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
			this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
			this._renderingDeviceLabel = new Garvanex.Controls.Controls.GarvanexLabel();
			this._renderingDevice = new Garvanex.Controls.Controls.GarvanexLookupEdit();
			((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
			this._panel.SuspendLayout();
			this._listBorder.Panel.SuspendLayout();
			this._listBorder.SuspendLayout();
			this._footer.Panel.SuspendLayout();
			this._footer.SuspendLayout();
			this.garvanexTableLayoutPanel2.SuspendLayout();
			this._table.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._renderingDevice.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// _header
			// 
			this._header.Size = new System.Drawing.Size(900, 50);
			this._header.Text = "GPU rendering settings";
			// 
			// _panel
			// 
			this._panel.Controls.Add(this._table);
			this._panel.Location = new System.Drawing.Point(0, 50);
			this._panel.Size = new System.Drawing.Size(900, 460);
			// 
			// _listBorder
			// 
			this._listBorder.Appearance.BackColor = System.Drawing.Color.Transparent;
			this._listBorder.Appearance.Options.UseBackColor = true;
			this._listBorder.Borders = ((Garvanex.Controls.UserControls.Borders)((Garvanex.Controls.UserControls.Borders.Top | Garvanex.Controls.UserControls.Borders.Right | Garvanex.Controls.UserControls.Borders.Bottom | Garvanex.Controls.UserControls.Borders.Left)));
			this._table.SetColumnSpan(this._listBorder, 3);
			this._listBorder.Dock = System.Windows.Forms.DockStyle.Fill;
			this._listBorder.Location = new System.Drawing.Point(55, 105);
			this._listBorder.Margin = new System.Windows.Forms.Padding(5);
			this._listBorder.Name = "_listBorder";
			// 
			// Panel
			// 
			this._listBorder.Panel.BackColor = System.Drawing.Color.Transparent;
			this._listBorder.Panel.Controls.Add(this._gpuTableView);
			this._listBorder.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._listBorder.Panel.Location = new System.Drawing.Point(1, 1);
			this._listBorder.Panel.Name = "Panel";
			this._listBorder.Panel.Size = new System.Drawing.Size(788, 218);
			this._listBorder.Panel.TabIndex = 4;
			this._listBorder.Size = new System.Drawing.Size(790, 220);
			this._listBorder.TabIndex = 6;
			// 
			// _gpuTableView
			// 
			this._gpuTableView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._gpuTableView.Location = new System.Drawing.Point(0, 0);
			this._gpuTableView.Mode = Garvanex.Wizards.Wizards.HardwareWizard.GpuTableView.TableMode.View;
			this._gpuTableView.Name = "_gpuTableView";
			this._gpuTableView.Size = new System.Drawing.Size(788, 218);
			this._gpuTableView.TabIndex = 0;
			// 
			// _footer
			// 
			this._footer.AutoSize = true;
			this._footer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._footer.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._footer.Location = new System.Drawing.Point(0, 510);
			this._footer.Name = "_footer";
			// 
			// Panel
			// 
			this._footer.Panel.AutoSize = true;
			this._footer.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
			this._footer.Panel.Controls.Add(this.garvanexTableLayoutPanel2);
			this._footer.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._footer.Panel.Location = new System.Drawing.Point(0, 1);
			this._footer.Panel.Margin = new System.Windows.Forms.Padding(0);
			this._footer.Panel.Name = "Panel";
			this._footer.Panel.Size = new System.Drawing.Size(900, 60);
			this._footer.Panel.TabIndex = 1;
			this._footer.Size = new System.Drawing.Size(900, 61);
			this._footer.TabIndex = 16;
			// 
			// garvanexTableLayoutPanel2
			// 
			this.garvanexTableLayoutPanel2.AutoSize = true;
			this.garvanexTableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.garvanexTableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
			this.garvanexTableLayoutPanel2.ColumnCount = 3;
			this.garvanexTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.garvanexTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.garvanexTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.garvanexTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.garvanexTableLayoutPanel2.Controls.Add(this._elevate, 0, 0);
			this.garvanexTableLayoutPanel2.Controls.Add(this._cancel, 2, 0);
			this.garvanexTableLayoutPanel2.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.PanelTransparent;
			this.garvanexTableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.garvanexTableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
			this.garvanexTableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
			this.garvanexTableLayoutPanel2.Name = "garvanexTableLayoutPanel2";
			this.garvanexTableLayoutPanel2.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
			this.garvanexTableLayoutPanel2.RowCount = 1;
			this.garvanexTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.garvanexTableLayoutPanel2.Size = new System.Drawing.Size(900, 60);
			this.garvanexTableLayoutPanel2.TabIndex = 0;
			// 
			// _elevate
			// 
			this._elevate.AutoSize = true;
			this._elevate.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.HowToButton;
			this._elevate.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.HowToButton;
			this._elevate.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			this._elevate.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
			this._elevate.ImageToTextIndent = 5;
			this._elevate.Location = new System.Drawing.Point(20, 15);
			this._elevate.Margin = new System.Windows.Forms.Padding(5);
			this._elevate.MinimumSize = new System.Drawing.Size(100, 30);
			this._elevate.Name = "_elevate";
			this._elevate.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
			this._elevate.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
			this._elevate.Size = new System.Drawing.Size(100, 30);
			this._elevate.TabIndex = 4;
			this._elevate.Text = "Change";
			// 
			// _cancel
			// 
			this._cancel.AutoSize = true;
			this._cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.HowToButton;
			this._cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.HowToButton;
			this._cancel.Location = new System.Drawing.Point(780, 15);
			this._cancel.Margin = new System.Windows.Forms.Padding(5);
			this._cancel.MinimumSize = new System.Drawing.Size(100, 30);
			this._cancel.Name = "_cancel";
			this._cancel.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
			this._cancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
			this._cancel.Size = new System.Drawing.Size(100, 30);
			this._cancel.TabIndex = 3;
			this._cancel.Text = "Cancel";
			// 
			// _table
			// 
			this._table.AutoSize = true;
			this._table.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._table.BackColor = System.Drawing.Color.Transparent;
			this._table.ColumnCount = 5;
			this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._table.Controls.Add(this._caption, 1, 1);
			this._table.Controls.Add(this._listBorder, 1, 2);
			this._table.Controls.Add(this._renderingDeviceLabel, 1, 3);
			this._table.Controls.Add(this._renderingDevice, 2, 3);
			this._table.Dock = System.Windows.Forms.DockStyle.Fill;
			this._table.Location = new System.Drawing.Point(0, 0);
			this._table.Name = "_table";
			this._table.RowCount = 8;
			this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this._table.Size = new System.Drawing.Size(900, 460);
			this._table.TabIndex = 0;
			// 
			// _caption
			// 
			this._table.SetColumnSpan(this._caption, 3);
			this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Caption;
			this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Caption;
			this._caption.Cursor = System.Windows.Forms.Cursors.Default;
			this._caption.Location = new System.Drawing.Point(55, 55);
			this._caption.Margin = new System.Windows.Forms.Padding(5, 5, 5, 15);
			this._caption.MinimumSize = new System.Drawing.Size(0, 30);
			this._caption.Name = "_caption";
			this._caption.Size = new System.Drawing.Size(154, 30);
			this._caption.TabIndex = 0;
			this._caption.Text = "GPU rendering settings";
			// 
			// _renderingDeviceLabel
			// 
			this._renderingDeviceLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Caption;
			this._renderingDeviceLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.LargeCaption;
			this._renderingDeviceLabel.Location = new System.Drawing.Point(55, 335);
			this._renderingDeviceLabel.Margin = new System.Windows.Forms.Padding(5);
			this._renderingDeviceLabel.MinimumSize = new System.Drawing.Size(0, 30);
			this._renderingDeviceLabel.Name = "_renderingDeviceLabel";
			this._renderingDeviceLabel.Size = new System.Drawing.Size(115, 30);
			this._renderingDeviceLabel.TabIndex = 1;
			this._renderingDeviceLabel.Text = "Rendering device";
			// 
			// _renderingDevice
			// 
			this._renderingDevice.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Caption;
			this._renderingDevice.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.LookupEdit;
			this._renderingDevice.Dock = System.Windows.Forms.DockStyle.Top;
			this._renderingDevice.Location = new System.Drawing.Point(180, 335);
			this._renderingDevice.Margin = new System.Windows.Forms.Padding(5);
			this._renderingDevice.MinimumSize = new System.Drawing.Size(200, 30);
			this._renderingDevice.Name = "_renderingDevice";
			this._renderingDevice.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this._renderingDevice.Properties.ReadOnly = true;
			this._renderingDevice.Size = new System.Drawing.Size(372, 30);
			this._renderingDevice.TabIndex = 2;
			// 
			// GpuViewView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this._footer);
			this.Name = "GpuViewView";
			this.Size = new System.Drawing.Size(900, 571);
			this.Controls.SetChildIndex(this._footer, 0);
			this.Controls.SetChildIndex(this._header, 0);
			this.Controls.SetChildIndex(this._panel, 0);
			((System.ComponentModel.ISupportInitialize)(this._panel)).EndInit();
			this._panel.ResumeLayout(false);
			this._panel.PerformLayout();
			this._listBorder.Panel.ResumeLayout(false);
			this._listBorder.ResumeLayout(false);
			this._listBorder.PerformLayout();
			this._footer.Panel.ResumeLayout(false);
			this._footer.Panel.PerformLayout();
			this._footer.ResumeLayout(false);
			this._footer.PerformLayout();
			this.garvanexTableLayoutPanel2.ResumeLayout(false);
			this.garvanexTableLayoutPanel2.PerformLayout();
			this._table.ResumeLayout(false);
			this._table.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._renderingDevice.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		protected Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
		protected Garvanex.Controls.Layouts.GarvanexTableLayoutPanel garvanexTableLayoutPanel2;
		protected Garvanex.Controls.Controls.GarvanexSimpleButton _cancel;
		private Garvanex.Controls.Controls.GarvanexLabel _renderingDeviceLabel;
		private Garvanex.Controls.Controls.GarvanexLookupEdit _renderingDevice;
		private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
		private Garvanex.Controls.Controls.GarvanexLabel _caption;
		private GpuTableView _gpuTableView;
		private Garvanex.Controls.UserControls.GarvanexBorder _listBorder;
		protected Garvanex.Controls.Controls.GarvanexSimpleButton _elevate;
	}
}
