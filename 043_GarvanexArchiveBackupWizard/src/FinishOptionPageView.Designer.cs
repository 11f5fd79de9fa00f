namespace Garvanex.ArchiveBackupWizard
{
    partial class FinishOptionPageView
    {
        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinishOptionPageView));
            _footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            _table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            _continue = new Garvanex.Controls.UserControls.GarvanexCheckBox();
            _removeFiles = new Garvanex.Controls.UserControls.GarvanexCheckBox();
            _saveFiles = new Garvanex.Controls.UserControls.GarvanexCheckBox();
            _saveAll = new Garvanex.Controls.UserControls.GarvanexCheckBox();
            _caption = new Garvanex.Controls.Controls.GarvanexLabel();
            _cancel = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            _ok = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            _finish = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            _previous = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            _next = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            garvanexTableLayoutPanel1 = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(_panel)).BeginInit();
            _panel.SuspendLayout();
            _footer.Panel.SuspendLayout();
            _footer.SuspendLayout();
            _table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_continue.CheckEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_removeFiles.CheckEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_saveFiles.CheckEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_saveAll.CheckEditProperties)).BeginInit();
            garvanexTableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // _header
            // 
            resources.ApplyResources(_header, "_header");
            // 
            // _panel
            // 
            _panel.Controls.Add(_table);
            resources.ApplyResources(_panel, "_panel");
            // 
            // _footer
            // 
            resources.ApplyResources(_footer, "_footer");
            _footer.Name = "_footer";
            // 
            // _footer.Panel
            // 
            resources.ApplyResources(_footer.Panel, "_footer.Panel");
            _footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
            _footer.Panel.Controls.Add(garvanexTableLayoutPanel1);
            _footer.Panel.Name = "Panel";
            // 
            // _table
            // 
            resources.ApplyResources(_table, "_table");
            _table.BackColor = System.Drawing.Color.Transparent;
            _table.Controls.Add(_continue, 1, 5);
            _table.Controls.Add(_removeFiles, 1, 4);
            _table.Controls.Add(_saveFiles, 1, 3);
            _table.Controls.Add(_saveAll, 1, 2);
            _table.Controls.Add(_caption, 1, 1);
            _table.Name = "_table";
            // 
            // _continue
            // 
            resources.ApplyResources(_continue, "_continue");
            _continue.Checked = false;
            _continue.CheckEditProperties.Caption = resources.GetString("_continue.CheckEditProperties.Caption");
            _continue.CheckEditProperties.CheckStyle = (DevExpress.XtraEditors.Controls.CheckStyles)(-1);
            _continue.CheckStyle = (DevExpress.XtraEditors.Controls.CheckStyles)(-1);
            _continue.IsDescriptionVisible = true;
            _continue.Name = "_continue";
            // 
            // _removeFiles
            // 
            resources.ApplyResources(_removeFiles, "_removeFiles");
            _removeFiles.Checked = false;
            _removeFiles.CheckEditProperties.Caption = resources.GetString("_removeFiles.CheckEditProperties.Caption");
            _removeFiles.CheckEditProperties.CheckStyle = (DevExpress.XtraEditors.Controls.CheckStyles)(-1);
            _removeFiles.CheckStyle = (DevExpress.XtraEditors.Controls.CheckStyles)(-1);
            _removeFiles.IsDescriptionVisible = true;
            _removeFiles.Name = "_removeFiles";
            // 
            // _saveFiles
            // 
            resources.ApplyResources(_saveFiles, "_saveFiles");
            _saveFiles.Checked = false;
            _saveFiles.CheckEditProperties.Caption = resources.GetString("_saveFiles.CheckEditProperties.Caption");
            _saveFiles.CheckEditProperties.CheckStyle = (DevExpress.XtraEditors.Controls.CheckStyles)(-1);
            _saveFiles.CheckStyle = (DevExpress.XtraEditors.Controls.CheckStyles)(-1);
            _saveFiles.IsDescriptionVisible = true;
            _saveFiles.Name = "_saveFiles";
            // 
            // _saveAll
            // 
            resources.ApplyResources(_saveAll, "_saveAll");
            _saveAll.Checked = false;
            _saveAll.CheckEditProperties.Caption = resources.GetString("_saveAll.CheckEditProperties.Caption");
            _saveAll.CheckEditProperties.CheckStyle = (DevExpress.XtraEditors.Controls.CheckStyles)(-1);
            _saveAll.CheckStyle = (DevExpress.XtraEditors.Controls.CheckStyles)(-1);
            _table.SetColumnSpan(_saveAll, 2);
            _saveAll.IsDescriptionVisible = true;
            _saveAll.Name = "_saveAll";
            // 
            // _caption
            // 
            _table.SetColumnSpan(_caption, 2);
            _caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.TransparentControl;
            _caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.WizardIntro;
            _caption.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(_caption, "_caption");
            _caption.Name = "_caption";
            // 
            // _cancel
            // 
            resources.ApplyResources(_cancel, "_cancel");
            _cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LineSolidControl;
            _cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ManagerConfirmCancel;
            _cancel.Name = "_cancel";
            _cancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _ok
            // 
            resources.ApplyResources(_ok, "_ok");
            _ok.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LineSolidControl;
            _ok.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ManagerConfirmCancel;
            _ok.Name = "_ok";
            _ok.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _finish
            // 
            resources.ApplyResources(_finish, "_finish");
            _finish.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LineSolidControl;
            _finish.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ManagerConfirmCancel;
            _finish.Name = "_finish";
            _finish.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _previous
            // 
            resources.ApplyResources(_previous, "_previous");
            _previous.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LineSolidControl;
            _previous.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ManagerConfirmCancel;
            _previous.Name = "_previous";
            _previous.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _next
            // 
            resources.ApplyResources(_next, "_next");
            _next.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LineSolidControl;
            _next.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ManagerConfirmCancel;
            _next.Name = "_next";
            _next.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // garvanexTableLayoutPanel1
            // 
            resources.ApplyResources(garvanexTableLayoutPanel1, "garvanexTableLayoutPanel1");
            garvanexTableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            garvanexTableLayoutPanel1.Controls.Add(_next, 2, 0);
            garvanexTableLayoutPanel1.Controls.Add(_previous, 1, 0);
            garvanexTableLayoutPanel1.Controls.Add(_finish, 5, 0);
            garvanexTableLayoutPanel1.Controls.Add(_ok, 3, 0);
            garvanexTableLayoutPanel1.Controls.Add(_cancel, 4, 0);
            garvanexTableLayoutPanel1.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.TransparentPanel;
            garvanexTableLayoutPanel1.Name = "garvanexTableLayoutPanel1";
            // 
            // FinishOptionPageView
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_footer);
            Name = "FinishOptionPageView";
            Controls.SetChildIndex(_footer, 0);
            Controls.SetChildIndex(_header, 0);
            Controls.SetChildIndex(_panel, 0);
            ((System.ComponentModel.ISupportInitialize)(_panel)).EndInit();
            _panel.ResumeLayout(false);
            _panel.PerformLayout();
            _footer.Panel.ResumeLayout(false);
            _footer.Panel.PerformLayout();
            _footer.ResumeLayout(false);
            _footer.PerformLayout();
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_continue.CheckEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_removeFiles.CheckEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_saveFiles.CheckEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_saveAll.CheckEditProperties)).EndInit();
            garvanexTableLayoutPanel1.ResumeLayout(false);
            garvanexTableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        protected Controls.UserControls.GarvanexViewFooterControl _footer;
        protected Controls.Layouts.GarvanexTableLayoutPanel garvanexTableLayoutPanel1;
        protected Controls.Controls.GarvanexSimpleButton _next;
        protected Controls.Controls.GarvanexSimpleButton _previous;
        protected Controls.Controls.GarvanexSimpleButton _finish;
        protected Controls.Controls.GarvanexSimpleButton _ok;
        protected Controls.Controls.GarvanexSimpleButton _cancel;
        private Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Controls.Controls.GarvanexLabel _caption;
        private Controls.UserControls.GarvanexCheckBox _continue;
        private Controls.UserControls.GarvanexCheckBox _removeFiles;
        private Controls.UserControls.GarvanexCheckBox _saveFiles;
        private Controls.UserControls.GarvanexCheckBox _saveAll;
    }
}
