namespace Install.Bootstrapper.SetupWizard.Pages
{
    partial class LicenseAgreementPageView
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.Controls.GarvanexLabel _caption;
        private Garvanex.Controls.Controls.GarvanexLabel _description;
        private Garvanex.Controls.Controls.GarvanexCheckEdit _isLicenseAgreementAccepted;
        private Garvanex.Controls.Controls.GarvanexRichEditViewerControl _licenseAgreement;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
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
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseAgreementPageView));
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
            this._description = new Garvanex.Controls.Controls.GarvanexLabel();
            this._isLicenseAgreementAccepted = new Garvanex.Controls.Controls.GarvanexCheckEdit();
            this._licenseAgreement = new Garvanex.Controls.Controls.GarvanexRichEditViewerControl();
            this._footer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._isLicenseAgreementAccepted.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            // 
            // _footer
            // 
            resources.ApplyResources(this._footer, "_footer");
            // 
            // _footer.Panel
            // 
            resources.ApplyResources(this._footer.Panel, "_footer.Panel");
            // 
            // _panel
            // 
            this._panel.Controls.Add(this._table);
            resources.ApplyResources(this._panel, "_panel");
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.BackColor = System.Drawing.Color.Transparent;
            this._table.Controls.Add(this._caption, 1, 1);
            this._table.Controls.Add(this._description, 1, 2);
            this._table.Controls.Add(this._isLicenseAgreementAccepted, 1, 4);
            this._table.Controls.Add(this._licenseAgreement, 1, 3);
            this._table.LineColor = System.Drawing.Color.Empty;
            this._table.LineWidth = 0F;
            this._table.Name = "_table";
            // 
            // _caption
            // 
            this._table.SetColumnSpan(this._caption, 2);
            this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Title;
            this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Invalid;
            resources.ApplyResources(this._caption, "_caption");
            this._caption.Name = "_caption";
            // 
            // _description
            // 
            resources.ApplyResources(this._description, "_description");
            this._table.SetColumnSpan(this._description, 2);
            this._description.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Normal;
            this._description.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Normal;
            this._description.Name = "_description";
            // 
            // _isLicenseAgreementAccepted
            // 
            this._table.SetColumnSpan(this._isLicenseAgreementAccepted, 2);
            this._isLicenseAgreementAccepted.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Normal;
            this._isLicenseAgreementAccepted.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Normal;
            resources.ApplyResources(this._isLicenseAgreementAccepted, "_isLicenseAgreementAccepted");
            this._isLicenseAgreementAccepted.Name = "_isLicenseAgreementAccepted";
            this._isLicenseAgreementAccepted.Properties.AutoHeight = ((bool)(resources.GetObject("_isLicenseAgreementAccepted.Properties.AutoHeight")));
            this._isLicenseAgreementAccepted.Properties.AutoWidth = true;
            this._isLicenseAgreementAccepted.Properties.Caption = resources.GetString("_isLicenseAgreementAccepted.Properties.Caption");
            // 
            // _licenseAgreement
            // 
            this._licenseAgreement.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this._table.SetColumnSpan(this._licenseAgreement, 2);
            resources.ApplyResources(this._licenseAgreement, "_licenseAgreement");
            this._licenseAgreement.EnableToolTips = true;
            this._licenseAgreement.Name = "_licenseAgreement";
            this._licenseAgreement.ReadOnly = true;
            this._licenseAgreement.Views.SimpleView.BackColor = System.Drawing.Color.WhiteSmoke;
            this._licenseAgreement.Views.SimpleView.Padding = new DevExpress.Portable.PortablePadding(5);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.IsExitVisible = false;
            this.Name = "LicenseAgreementPageView";
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).EndInit();
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._isLicenseAgreementAccepted.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
