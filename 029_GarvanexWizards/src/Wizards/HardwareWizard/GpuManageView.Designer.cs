using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace Garvanex.Wizards.Wizards.HardwareWizard
{
    partial class GpuManageView
    {
        private System.ComponentModel.IContainer components = null;

        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.Controls.GarvanexLabel _caption;
        private Garvanex.Controls.UserControls.GarvanexBorder _listBorder;
        protected Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
        protected Garvanex.Controls.Layouts.GarvanexTableLayoutPanel garvanexTableLayoutPanel2;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _ok;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _testGpu;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _cancel;
        private Garvanex.Controls.Controls.GarvanexLabel _renderingDeviceLabel;
        private Garvanex.Controls.Controls.GarvanexLookupEdit _renderingDevice;
        private GpuTableView _gpuTableView;
        private GarvanexLabel garvanexLabel1;
        protected GarvanexSimpleButton _showLog;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._listBorder = new Garvanex.Controls.UserControls.GarvanexBorder();
            this._gpuTableView = new Garvanex.Wizards.Wizards.HardwareWizard.GpuTableView();
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this.garvanexTableLayoutPanel2 = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._ok = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._testGpu = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._cancel = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
            this._renderingDeviceLabel = new Garvanex.Controls.Controls.GarvanexLabel();
            this._renderingDevice = new Garvanex.Controls.Controls.GarvanexLookupEdit();
            this.garvanexLabel1 = new Garvanex.Controls.Controls.GarvanexLabel();
            this._showLog = new Garvanex.Controls.Controls.GarvanexSimpleButton();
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
            this._header.Size = new System.Drawing.Size(602, 50);
            this._header.Text = "GPU settings";
            // 
            // _panel
            // 
            this._panel.Controls.Add(this._table);
            this._panel.Location = new System.Drawing.Point(0, 50);
            this._panel.Size = new System.Drawing.Size(602, 418);
            // 
            // _listBorder
            // 
            this._listBorder.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._listBorder.Appearance.Options.UseBackColor = true;
            this._listBorder.Borders = Garvanex.Controls.UserControls.Borders.Left | Garvanex.Controls.UserControls.Borders.Top | Garvanex.Controls.UserControls.Borders.Right | Garvanex.Controls.UserControls.Borders.Bottom;
            this._table.SetColumnSpan(this._listBorder, 2);
            this._listBorder.Dock = System.Windows.Forms.DockStyle.Fill;
            this._listBorder.Location = new System.Drawing.Point(55, 136);
            this._listBorder.Margin = new System.Windows.Forms.Padding(5);
            this._listBorder.Name = "_listBorder";
            // 
            // _listBorder.Panel
            // 
            this._listBorder.Panel.BackColor = System.Drawing.Color.Transparent;
            this._listBorder.Panel.Controls.Add(this._gpuTableView);
            this._listBorder.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._listBorder.Panel.Location = new System.Drawing.Point(1, 1);
            this._listBorder.Panel.Name = "Panel";
            this._listBorder.Panel.Size = new System.Drawing.Size(490, 145);
            this._listBorder.Panel.TabIndex = 4;
            this._listBorder.Size = new System.Drawing.Size(492, 147);
            this._listBorder.TabIndex = 6;
            // 
            // _gpuTableView
            // 
            this._gpuTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gpuTableView.Location = new System.Drawing.Point(0, 0);
            this._gpuTableView.Mode = Garvanex.Wizards.Wizards.HardwareWizard.GpuTableView.TableMode.Status;
            this._gpuTableView.Name = "_gpuTableView";
            this._gpuTableView.Size = new System.Drawing.Size(490, 145);
            this._gpuTableView.TabIndex = 0;
            // 
            // _footer
            // 
            this._footer.AutoSize = true;
            this._footer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._footer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._footer.Location = new System.Drawing.Point(0, 468);
            this._footer.Name = "_footer";
            // 
            // _footer.Panel
            // 
            this._footer.Panel.AutoSize = true;
            this._footer.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
            this._footer.Panel.Controls.Add(this.garvanexTableLayoutPanel2);
            this._footer.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._footer.Panel.Location = new System.Drawing.Point(0, 1);
            this._footer.Panel.Margin = new System.Windows.Forms.Padding(0);
            this._footer.Panel.Name = "Panel";
            this._footer.Panel.Size = new System.Drawing.Size(602, 60);
            this._footer.Panel.TabIndex = 1;
            this._footer.Size = new System.Drawing.Size(602, 61);
            this._footer.TabIndex = 16;
            // 
            // garvanexTableLayoutPanel2
            // 
            this.garvanexTableLayoutPanel2.AutoSize = true;
            this.garvanexTableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.garvanexTableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.garvanexTableLayoutPanel2.ColumnCount = 4;
            this.garvanexTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.garvanexTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.garvanexTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.garvanexTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.garvanexTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.garvanexTableLayoutPanel2.Controls.Add(this._showLog, 0, 0);
            this.garvanexTableLayoutPanel2.Controls.Add(this._ok, 2, 0);
            this.garvanexTableLayoutPanel2.Controls.Add(this._testGpu, 0, 0);
            this.garvanexTableLayoutPanel2.Controls.Add(this._cancel, 3, 0);
            this.garvanexTableLayoutPanel2.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ControlElement;
            this.garvanexTableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.garvanexTableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.garvanexTableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.garvanexTableLayoutPanel2.Name = "garvanexTableLayoutPanel2";
            this.garvanexTableLayoutPanel2.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
            this.garvanexTableLayoutPanel2.RowCount = 1;
            this.garvanexTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.garvanexTableLayoutPanel2.Size = new System.Drawing.Size(602, 60);
            this.garvanexTableLayoutPanel2.TabIndex = 0;
            // 
            // _ok
            // 
            this._ok.AutoSize = true;
            this._ok.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.PrimaryButton;
            this._ok.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.BoldButtonsAndImages;
            this._ok.Location = new System.Drawing.Point(372, 15);
            this._ok.Margin = new System.Windows.Forms.Padding(5);
            this._ok.MinimumSize = new System.Drawing.Size(100, 30);
            this._ok.Name = "_ok";
            this._ok.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this._ok.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this._ok.Size = new System.Drawing.Size(100, 30);
            this._ok.TabIndex = 2;
            this._ok.Text = "OK";
            // 
            // _testGpu
            // 
            this._testGpu.AutoSize = true;
            this._testGpu.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.PrimaryButton;
            this._testGpu.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.BoldButtonsAndImages;
            this._testGpu.Location = new System.Drawing.Point(20, 15);
            this._testGpu.Margin = new System.Windows.Forms.Padding(5);
            this._testGpu.MinimumSize = new System.Drawing.Size(100, 30);
            this._testGpu.Name = "_testGpu";
            this._testGpu.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this._testGpu.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this._testGpu.Size = new System.Drawing.Size(100, 30);
            this._testGpu.TabIndex = 0;
            this._testGpu.Text = "Test GPU";
            // 
            // _cancel
            // 
            this._cancel.AutoSize = true;
            this._cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.PrimaryButton;
            this._cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.BoldButtonsAndImages;
            this._cancel.Location = new System.Drawing.Point(482, 15);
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
            this._table.ColumnCount = 4;
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this._table.Controls.Add(this._caption, 1, 1);
            this._table.Controls.Add(this._listBorder, 1, 3);
            this._table.Controls.Add(this._renderingDeviceLabel, 1, 4);
            this._table.Controls.Add(this._renderingDevice, 2, 4);
            this._table.Controls.Add(this.garvanexLabel1, 1, 2);
            this._table.Dock = System.Windows.Forms.DockStyle.Fill;
            this._table.Location = new System.Drawing.Point(0, 0);
            this._table.Name = "_table";
            this._table.RowCount = 9;
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this._table.Size = new System.Drawing.Size(602, 418);
            this._table.TabIndex = 0;
            // 
            // _caption
            // 
            this._table.SetColumnSpan(this._caption, 2);
            this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LabelTitle;
            this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.BoldTitle;
            this._caption.Cursor = System.Windows.Forms.Cursors.Default;
            this._caption.Location = new System.Drawing.Point(55, 55);
            this._caption.Margin = new System.Windows.Forms.Padding(5, 5, 5, 0);
            this._caption.MinimumSize = new System.Drawing.Size(0, 30);
            this._caption.Name = "_caption";
            this._caption.Size = new System.Drawing.Size(84, 30);
            this._caption.TabIndex = 0;
            this._caption.Text = "GPU settings";
            // 
            // _renderingDeviceLabel
            // 
            this._renderingDeviceLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LabelTitle;
            this._renderingDeviceLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Normal;
            this._renderingDeviceLabel.Location = new System.Drawing.Point(55, 293);
            this._renderingDeviceLabel.Margin = new System.Windows.Forms.Padding(5);
            this._renderingDeviceLabel.MinimumSize = new System.Drawing.Size(0, 30);
            this._renderingDeviceLabel.Name = "_renderingDeviceLabel";
            this._renderingDeviceLabel.Size = new System.Drawing.Size(115, 30);
            this._renderingDeviceLabel.TabIndex = 1;
            this._renderingDeviceLabel.Text = "Rendering device";
            // 
            // _renderingDevice
            // 
            this._renderingDevice.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LabelTitle;
            this._renderingDevice.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.LargeLookupsRight;
            this._renderingDevice.Dock = System.Windows.Forms.DockStyle.Top;
            this._renderingDevice.Location = new System.Drawing.Point(180, 293);
            this._renderingDevice.Margin = new System.Windows.Forms.Padding(5);
            this._renderingDevice.MaximumSize = new System.Drawing.Size(380, 0);
            this._renderingDevice.MinimumSize = new System.Drawing.Size(180, 30);
            this._renderingDevice.Name = "_renderingDevice";
            this._renderingDevice.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._renderingDevice.Size = new System.Drawing.Size(367, 30);
            this._renderingDevice.TabIndex = 2;
            // 
            // garvanexLabel1
            // 
            this.garvanexLabel1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this._table.SetColumnSpan(this.garvanexLabel1, 2);
            this.garvanexLabel1.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LabelLarge;
            this.garvanexLabel1.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Description;
            this.garvanexLabel1.Location = new System.Drawing.Point(55, 90);
            this.garvanexLabel1.Margin = new System.Windows.Forms.Padding(5, 5, 5, 15);
            this.garvanexLabel1.Name = "garvanexLabel1";
            this.garvanexLabel1.Size = new System.Drawing.Size(492, 26);
            this.garvanexLabel1.TabIndex = 7;
            this.garvanexLabel1.Text = "First, click Test GPU for the wizard to verify the graphics card performance. For" +
    " GPUs that have passed the test, choose which one(s) will be used for decoding a" +
    "nd rendering.";
            // 
            // _showLog
            // 
            this._showLog.AutoSize = true;
            this._showLog.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.PrimaryButton;
            this._showLog.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.BoldButtonsAndImages;
            this._showLog.Location = new System.Drawing.Point(130, 15);
            this._showLog.Margin = new System.Windows.Forms.Padding(5);
            this._showLog.MinimumSize = new System.Drawing.Size(100, 30);
            this._showLog.Name = "_showLog";
            this._showLog.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this._showLog.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this._showLog.Size = new System.Drawing.Size(139, 30);
            this._showLog.TabIndex = 4;
            this._showLog.Text = "Show last test log";
            // 
            // GpuManageView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._footer);
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "GpuManageView";
            this.Size = new System.Drawing.Size(602, 529);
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
    }
}
