namespace Garvanex.Wizards.Wizards.HardwareWizard
{
    public partial class GpuTestView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this.garvanexTableLayoutPanel2 = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._test = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._cancel = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
            this.garvanexLabel1 = new Garvanex.Controls.Controls.GarvanexLabel();
            this._gpuTableView = new Garvanex.Wizards.Wizards.HardwareWizard.GpuTableView();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._listBorder.Panel.SuspendLayout();
            this._listBorder.SuspendLayout();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this.garvanexTableLayoutPanel2.SuspendLayout();
            this._table.SuspendLayout();
            this.SuspendLayout();
            // 
            // _header
            // 
            this._header.Size = new System.Drawing.Size(900, 50);
            this._header.Text = "GPU test";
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
            this._listBorder.Borders = Garvanex.Controls.UserControls.Borders.Top | Garvanex.Controls.UserControls.Borders.Left | Garvanex.Controls.UserControls.Borders.Right | Garvanex.Controls.UserControls.Borders.Bottom;
            this._table.SetColumnSpan(this._listBorder, 3);
            this._listBorder.Dock = System.Windows.Forms.DockStyle.Fill;
            this._listBorder.Location = new System.Drawing.Point(55, 123);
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
            this._listBorder.Panel.Size = new System.Drawing.Size(788, 200);
            this._listBorder.Panel.TabIndex = 4;
            this._listBorder.Size = new System.Drawing.Size(790, 202);
            this._listBorder.TabIndex = 6;
            // 
            // _footer
            // 
            this._footer.AutoSize = true;
            this._footer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._footer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._footer.Location = new System.Drawing.Point(0, 510);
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
            this.garvanexTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.garvanexTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.garvanexTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.garvanexTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.garvanexTableLayoutPanel2.Controls.Add(this._test, 1, 0);
            this.garvanexTableLayoutPanel2.Controls.Add(this._cancel, 2, 0);
            this.garvanexTableLayoutPanel2.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultControl;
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
            // _test
            // 
            this._test.AutoSize = true;
            this._test.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ButtonAction;
            this._test.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DialogButton;
            this._test.Location = new System.Drawing.Point(670, 15);
            this._test.Margin = new System.Windows.Forms.Padding(5);
            this._test.MinimumSize = new System.Drawing.Size(100, 30);
            this._test.Name = "_test";
            this._test.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this._test.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this._test.Size = new System.Drawing.Size(100, 30);
            this._test.TabIndex = 2;
            this._test.Text = "Test";
            // 
            // _cancel
            // 
            this._cancel.AutoSize = true;
            this._cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ButtonAction;
            this._cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DialogButton;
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
            this._table.Controls.Add(this.garvanexLabel1, 1, 2);
            this._table.Controls.Add(this._caption, 1, 1);
            this._table.Controls.Add(this._listBorder, 1, 3);
            this._table.Dock = System.Windows.Forms.DockStyle.Fill;
            this._table.Location = new System.Drawing.Point(0, 0);
            this._table.Name = "_table";
            this._table.RowCount = 9;
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this._table.Size = new System.Drawing.Size(900, 460);
            this._table.TabIndex = 0;
            // 
            // _caption
            // 
            this._table.SetColumnSpan(this._caption, 3);
            this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.TitleCaptionLarge;
            this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DialogHeader;
            this._caption.Cursor = System.Windows.Forms.Cursors.Default;
            this._caption.Location = new System.Drawing.Point(55, 55);
            this._caption.Margin = new System.Windows.Forms.Padding(5, 5, 5, 0);
            this._caption.MinimumSize = new System.Drawing.Size(0, 30);
            this._caption.Name = "_caption";
            this._caption.Size = new System.Drawing.Size(57, 30);
            this._caption.TabIndex = 0;
            this._caption.Text = "GPU test";
            // 
            // garvanexLabel1
            // 
            this.garvanexLabel1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this._table.SetColumnSpan(this.garvanexLabel1, 3);
            this.garvanexLabel1.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.TextLabel;
            this.garvanexLabel1.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Input;
            this.garvanexLabel1.Location = new System.Drawing.Point(55, 90);
            this.garvanexLabel1.Margin = new System.Windows.Forms.Padding(5, 5, 5, 15);
            this.garvanexLabel1.Name = "garvanexLabel1";
            this.garvanexLabel1.Size = new System.Drawing.Size(790, 13);
            this.garvanexLabel1.TabIndex = 8;
            this.garvanexLabel1.Text = "Select the graphics cards you wish to test and press the Test button below. The v" +
    "erification may take a few moments.\r\n";
            // 
            // _gpuTableView
            // 
            this._gpuTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gpuTableView.Location = new System.Drawing.Point(0, 0);
            this._gpuTableView.Mode = Garvanex.Wizards.Wizards.HardwareWizard.GpuTableView.TableMode.Test;
            this._gpuTableView.Name = "_gpuTableView";
            this._gpuTableView.Size = new System.Drawing.Size(788, 200);
            this._gpuTableView.TabIndex = 0;
            // 
            // GpuTestView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._footer);
            this.Name = "GpuTestView";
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
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.Controls.GarvanexLabel _caption;
        private Garvanex.Controls.UserControls.GarvanexBorder _listBorder;
        private GpuTableView _gpuTableView;
        protected Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
        protected Garvanex.Controls.Layouts.GarvanexTableLayoutPanel garvanexTableLayoutPanel2;
        protected Controls.Controls.GarvanexSimpleButton _test;
        protected Controls.Controls.GarvanexSimpleButton _cancel;
        private Controls.Controls.GarvanexLabel garvanexLabel1;
    }
}
