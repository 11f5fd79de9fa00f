using System.ComponentModel;
using System.Drawing;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;

namespace Install.Bootstrapper.SetupWizard.Pages
{
    partial class UpgradeWelcomePageView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpgradeWelcomePageView));
            _table = new GarvanexTableLayoutPanel();
            _caption = new GarvanexLabel();
            _description = new GarvanexLabel();
            _upgrade = new GarvanexCheckEdit();
            _footer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_panel)).BeginInit();
            _panel.SuspendLayout();
            _table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_upgrade.Properties)).BeginInit();
            SuspendLayout();
            // 
            // _header
            // 
            resources.ApplyResources(_header, "_header");
            // 
            // _footer
            // 
            resources.ApplyResources(_footer, "_footer");
            // 
            // _footer.Panel
            // 
            resources.ApplyResources(_footer.Panel, "_footer.Panel");
            // 
            // _panel
            // 
            _panel.Controls.Add(_table);
            resources.ApplyResources(_panel, "_panel");
            // 
            // _table
            // 
            resources.ApplyResources(_table, "_table");
            _table.BackColor = Color.Transparent;
            _table.Controls.Add(_caption, 1, 1);
            _table.Controls.Add(_description, 1, 2);
            _table.Controls.Add(_upgrade, 1, 3);
            _table.Name = "_table";
            // 
            // _caption
            // 
            _table.SetColumnSpan(_caption, 2);
            _caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Caption;
            _caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.StaticText;
            resources.ApplyResources(_caption, "_caption");
            _caption.Name = "_caption";
            // 
            // _description
            // 
            resources.ApplyResources(_description, "_description");
            _table.SetColumnSpan(_description, 2);
            _description.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ListCaption;
            _description.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Label;
            _description.Name = "_description";
            // 
            // _upgrade
            // 
            _upgrade.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Caption;
            _upgrade.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Label;
            resources.ApplyResources(_upgrade, "_upgrade");
            _upgrade.Name = "_upgrade";
            _upgrade.Properties.AutoHeight = ((bool)(resources.GetObject("_upgrade.Properties.AutoHeight")));
            _upgrade.Properties.AutoWidth = true;
            _upgrade.Properties.Caption = resources.GetString("_upgrade.Properties.Caption");
            _upgrade.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            IsExitVisible = false;
            Name = "UpgradeWelcomePageView";
            _footer.ResumeLayout(false);
            _footer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_panel)).EndInit();
            _panel.ResumeLayout(false);
            _panel.PerformLayout();
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_upgrade.Properties)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private GarvanexTableLayoutPanel _table;
        private GarvanexLabel _caption;
        private GarvanexLabel _description;
        private GarvanexCheckEdit _upgrade;
    }
}
