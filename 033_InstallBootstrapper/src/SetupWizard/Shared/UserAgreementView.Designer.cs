namespace Install.Bootstrapper.SetupWizard.Shared
{
    partial class UserAgreementView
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserAgreementView));
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this._bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._ok = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._cancel = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._headerCommandFlow = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._help = new Garvanex.Controls.Controls.GarvanexHeaderIconButton();
            this.Panel = new System.Windows.Forms.Panel();
            this._panel = new Garvanex.Controls.Controls.GarvanexPanel();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
            this._description = new Garvanex.Controls.Controls.GarvanexLabel();
            this._isAccepted = new Garvanex.Controls.Controls.GarvanexCheckEdit();
            this._agreement = new Garvanex.Controls.Controls.GarvanexRichEditViewerControl();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this._bottomTableLayout.SuspendLayout();
            this._header.ControlPanel.SuspendLayout();
            this._headerCommandFlow.SuspendLayout();
            this._panel.BeginInit();
            this._panel.SuspendLayout();
            this._table.SuspendLayout();
            this._isAccepted.Properties.BeginInit();
            this.SuspendLayout();
            // 
            // _footer
            // 
            this._footer.AutoSize = true;
            this._footer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._footer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._footer.Location = new System.Drawing.Point(0, 469);
            this._footer.Name = "_footer";
            // 
            // _footer.Panel
            // 
            this._footer.Panel.AutoSize = true;
            this._footer.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
            this._footer.Panel.Controls.Add(this._bottomTableLayout);
            this._footer.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._footer.Panel.Location = new System.Drawing.Point(0, 1);
            this._footer.Panel.Margin = new System.Windows.Forms.Padding(0);
            this._footer.Panel.Name = "Panel";
            this._footer.Panel.Size = new System.Drawing.Size(936, 60);
            this._footer.Panel.TabIndex = 1;
            this._footer.Size = new System.Drawing.Size(936, 61);
            this._footer.TabIndex = 18;
            // 
            // _bottomTableLayout
            // 
            this._bottomTableLayout.AutoSize = true;
            this._bottomTableLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._bottomTableLayout.BackColor = System.Drawing.Color.Transparent;
            this._bottomTableLayout.ColumnCount = 3;
            this._bottomTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._bottomTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._bottomTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._bottomTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._bottomTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._bottomTableLayout.Controls.Add(this._ok, 1, 0);
            this._bottomTableLayout.Controls.Add(this._cancel, 2, 0);
            this._bottomTableLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.GroupControl;
            this._bottomTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._bottomTableLayout.LineColor = System.Drawing.Color.Empty;
            this._bottomTableLayout.LineWidth = 0F;
            this._bottomTableLayout.Location = new System.Drawing.Point(0, 0);
            this._bottomTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this._bottomTableLayout.Name = "_bottomTableLayout";
            this._bottomTableLayout.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
            this._bottomTableLayout.RowCount = 1;
            this._bottomTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._bottomTableLayout.Size = new System.Drawing.Size(936, 60);
            this._bottomTableLayout.TabIndex = 13;
            // 
            // _ok
            // 
            this._ok.AutoSize = true;
            this._ok.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.XtraFormUserControl;
            this._ok.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default;
            this._ok.Location = new System.Drawing.Point(706, 15);
            this._ok.Margin = new System.Windows.Forms.Padding(5);
            this._ok.MinimumSize = new System.Drawing.Size(100, 30);
            this._ok.Name = "_ok";
            this._ok.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this._ok.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this._ok.Size = new System.Drawing.Size(100, 30);
            this._ok.TabIndex = 0;
            this._ok.Text = "OK";
            // 
            // _cancel
            // 
            this._cancel.AutoSize = true;
            this._cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.XtraFormUserControl;
            this._cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default;
            this._cancel.Location = new System.Drawing.Point(816, 15);
            this._cancel.Margin = new System.Windows.Forms.Padding(5);
            this._cancel.MinimumSize = new System.Drawing.Size(100, 30);
            this._cancel.Name = "_cancel";
            this._cancel.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this._cancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this._cancel.Size = new System.Drawing.Size(100, 30);
            this._cancel.TabIndex = 1;
            this._cancel.Text = "Cancel";
            // 
            // _header
            // 
            this._header.AutoSize = true;
            this._header.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            // 
            // _header.ControlPanel
            // 
            this._header.ControlPanel.AutoSize = true;
            this._header.ControlPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._header.ControlPanel.Controls.Add(this._headerCommandFlow);
            this._header.ControlPanel.Location = new System.Drawing.Point(3, 3);
            this._header.ControlPanel.Name = "Panel";
            this._header.ControlPanel.Size = new System.Drawing.Size(31, 25);
            this._header.ControlPanel.TabIndex = 17;
            this._header.Dock = System.Windows.Forms.DockStyle.Top;
            this._header.DrawLine = true;
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.FormHeader;
            this._header.IsFormHeader = true;
            this._header.Location = new System.Drawing.Point(0, 0);
            this._header.Margin = new System.Windows.Forms.Padding(0);
            this._header.Name = "_header";
            this._header.Size = new System.Drawing.Size(936, 6);
            this._header.TabIndex = 17;
            this._header.TabStop = false;
            this._header.Text = "Caption";
            // 
            // _headerCommandFlow
            // 
            this._headerCommandFlow.AutoSize = true;
            this._headerCommandFlow.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._headerCommandFlow.Controls.Add(this._help);
            this._headerCommandFlow.Dock = System.Windows.Forms.DockStyle.Fill;
            this._headerCommandFlow.Location = new System.Drawing.Point(0, 0);
            this._headerCommandFlow.Margin = new System.Windows.Forms.Padding(0);
            this._headerCommandFlow.Name = "_headerCommandFlow";
            this._headerCommandFlow.Size = new System.Drawing.Size(31, 25);
            this._headerCommandFlow.TabIndex = 0;
            // 
            // _help
            // 
            this._help.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("_help.Appearance.Image")));
            this._help.Appearance.Options.UseDisabledImage = true;
            this._help.Appearance.Options.UseHoverImage = true;
            this._help.Appearance.Options.UseImage = true;
            this._help.Appearance.Options.UsePressedImage = true;
            this._help.DialogResult = System.Windows.Forms.DialogResult.None;
            this._help.Image = global::Garvanex.Images.icon_16_question;
            this._help.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this._help.Location = new System.Drawing.Point(5, 5);
            this._help.Margin = new System.Windows.Forms.Padding(5);
            this._help.Name = "_help";
            this._help.Size = new System.Drawing.Size(21, 20);
            this._help.TabIndex = 0;
            // 
            // Panel
            // 
            this.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel.Location = new System.Drawing.Point(0, 1);
            this.Panel.Margin = new System.Windows.Forms.Padding(0);
            this.Panel.Name = "Panel";
            this.Panel.Size = new System.Drawing.Size(861, 77);
            this.Panel.TabIndex = 1;
            // 
            // _panel
            // 
            this._panel.AutoSize = true;
            this._panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._panel.ContentImage = global::Garvanex.Images.bg_150_alert;
            this._panel.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this._panel.ContentImageOffset = new System.Drawing.Point(-25, 15);
            this._panel.Controls.Add(this._table);
            this._panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panel.Location = new System.Drawing.Point(0, 6);
            this._panel.Margin = new System.Windows.Forms.Padding(0);
            this._panel.Name = "_panel";
            this._panel.Size = new System.Drawing.Size(936, 463);
            this._panel.TabIndex = 19;
            // 
            // _table
            // 
            this._table.AutoSize = true;
            this._table.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._table.BackColor = System.Drawing.Color.Transparent;
            this._table.ColumnCount = 4;
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 588F));
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this._table.Controls.Add(this._caption, 1, 1);
            this._table.Controls.Add(this._description, 1, 2);
            this._table.Controls.Add(this._isAccepted, 1, 4);
            this._table.Controls.Add(this._agreement, 1, 3);
            this._table.Dock = System.Windows.Forms.DockStyle.Fill;
            this._table.LineColor = System.Drawing.Color.Empty;
            this._table.LineWidth = 0F;
            this._table.Location = new System.Drawing.Point(0, 0);
            this._table.Margin = new System.Windows.Forms.Padding(0);
            this._table.Name = "_table";
            this._table.RowCount = 6;
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this._table.Size = new System.Drawing.Size(936, 463);
            this._table.TabIndex = 3;
            // 
            // _caption
            // 
            this._table.SetColumnSpan(this._caption, 2);
            this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LabelTitle;
            this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Title;
            this._caption.Location = new System.Drawing.Point(100, 50);
            this._caption.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this._caption.MinimumSize = new System.Drawing.Size(0, 30);
            this._caption.Name = "_caption";
            this._caption.Size = new System.Drawing.Size(107, 30);
            this._caption.TabIndex = 0;
            this._caption.Text = "User agreement";
            // 
            // _description
            // 
            this._description.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this._table.SetColumnSpan(this._description, 2);
            this._description.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LabelStatus;
            this._description.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Description;
            this._description.Location = new System.Drawing.Point(100, 100);
            this._description.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this._description.Name = "_description";
            this._description.Size = new System.Drawing.Size(736, 38);
            this._description.TabIndex = 4;
            this._description.Text = "Please read the following User agreement. You must accept the terms of this agree" +
    "ment before you can continue with the installation.";
            // 
            // _isAccepted
            // 
            this._table.SetColumnSpan(this._isAccepted, 2);
            this._isAccepted.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LabelStatus;
            this._isAccepted.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Description;
            this._isAccepted.Location = new System.Drawing.Point(103, 387);
            this._isAccepted.Name = "_isAccepted";
            this._isAccepted.Properties.AutoHeight = false;
            this._isAccepted.Properties.AutoWidth = true;
            this._isAccepted.Properties.Caption = "I accept the terms of the agreement";
            this._isAccepted.Size = new System.Drawing.Size(266, 23);
            this._isAccepted.TabIndex = 6;
            // 
            // _agreement
            // 
            this._agreement.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this._table.SetColumnSpan(this._agreement, 2);
            this._agreement.Dock = System.Windows.Forms.DockStyle.Fill;
            this._agreement.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this._agreement.Location = new System.Drawing.Point(100, 158);
            this._agreement.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this._agreement.Name = "_agreement";
            this._agreement.Options.DocumentSaveOptions.CurrentFormat = DevExpress.XtraRichEdit.DocumentFormat.PlainText;
            this._agreement.ReadOnly = true;
            this._agreement.Size = new System.Drawing.Size(736, 216);
            this._agreement.TabIndex = 7;
            this._agreement.Text = "User agreement text";
            this._agreement.Views.SimpleView.BackColor = System.Drawing.Color.WhiteSmoke;
            this._agreement.Views.SimpleView.Padding = new DevExpress.Portable.PortablePadding(5);
            // 
            // UserAgreementView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._panel);
            this.Controls.Add(this._footer);
            this.Controls.Add(this._header);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "UserAgreementView";
            this.Size = new System.Drawing.Size(936, 530);
            this._footer.Panel.ResumeLayout(false);
            this._footer.Panel.PerformLayout();
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            this._bottomTableLayout.ResumeLayout(false);
            this._bottomTableLayout.PerformLayout();
            this._header.ControlPanel.ResumeLayout(false);
            this._header.ControlPanel.PerformLayout();
            this._headerCommandFlow.ResumeLayout(false);
            this._headerCommandFlow.PerformLayout();
            this._panel.EndInit();
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            this._isAccepted.Properties.EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        protected Garvanex.Controls.Controls.GarvanexPanel _panel;
        protected Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
        protected Garvanex.Controls.UserControls.GarvanexViewHeaderControl _header;
        private Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel _headerCommandFlow;
        private Garvanex.Controls.Controls.GarvanexHeaderIconButton _help;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.Controls.GarvanexLabel _caption;
        private Garvanex.Controls.Controls.GarvanexLabel _description;
        private Garvanex.Controls.Controls.GarvanexCheckEdit _isAccepted;
        private Garvanex.Controls.Controls.GarvanexRichEditViewerControl _agreement;
        protected internal Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _bottomTableLayout;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _ok;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _cancel;
        private System.Windows.Forms.Panel Panel;
    }
}
