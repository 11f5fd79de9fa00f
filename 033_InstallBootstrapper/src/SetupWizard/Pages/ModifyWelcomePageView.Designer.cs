using Install.Bootstrapper.Properties;

namespace Install.Bootstrapper.SetupWizard.Pages
{
    partial class ModifyWelcomePageView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.Controls.GarvanexLabel _caption;
        private Garvanex.Controls.Controls.GarvanexLabel _description;
        private Garvanex.Controls.Controls.GarvanexCheckEdit _modify;
        private Garvanex.Controls.Controls.GarvanexCheckEdit _uninstall;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModifyWelcomePageView));
            _table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            _caption = new Garvanex.Controls.Controls.GarvanexLabel();
            _description = new Garvanex.Controls.Controls.GarvanexLabel();
            _modify = new Garvanex.Controls.Controls.GarvanexCheckEdit();
            _uninstall = new Garvanex.Controls.Controls.GarvanexCheckEdit();
            _footer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_panel)).BeginInit();
            _panel.SuspendLayout();
            _table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_modify.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_uninstall.Properties)).BeginInit();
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
            _table.BackColor = System.Drawing.Color.Transparent;
            _table.Controls.Add(_caption, 1, 1);
            _table.Controls.Add(_description, 1, 2);
            _table.Controls.Add(_modify, 1, 3);
            _table.Controls.Add(_uninstall, 1, 4);
            _table.Name = "_table";
            // 
            // _caption
            // 
            _table.SetColumnSpan(_caption, 2);
            _caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.title_label;
            _caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.wizard_caption;
            resources.ApplyResources(_caption, "_caption");
            _caption.Name = "_caption";
            // 
            // _description
            // 
            resources.ApplyResources(_description, "_description");
            _table.SetColumnSpan(_description, 2);
            _description.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.subtitle_label;
            _description.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.wizard_description;
            _description.Name = "_description";
            // 
            // _modify
            // 
            _modify.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.title_label;
            _modify.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.wizard_description;
            resources.ApplyResources(_modify, "_modify");
            _modify.Name = "_modify";
            _modify.Properties.AutoHeight = ((bool)(resources.GetObject("_modify.Properties.AutoHeight")));
            _modify.Properties.AutoWidth = true;
            _modify.Properties.Caption = resources.GetString("_modify.Properties.Caption");
            _modify.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            // 
            // _uninstall
            // 
            _uninstall.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.title_label;
            _uninstall.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.wizard_description;
            resources.ApplyResources(_uninstall, "_uninstall");
            _uninstall.Name = "_uninstall";
            _uninstall.Properties.AutoHeight = ((bool)(resources.GetObject("_uninstall.Properties.AutoHeight")));
            _uninstall.Properties.AutoWidth = true;
            _uninstall.Properties.Caption = resources.GetString("_uninstall.Properties.Caption");
            _uninstall.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            // 
            // ModifyWelcomePageView
            // 
            resources.ApplyResources(this, "$this");
            IsExitVisible = false;
            Name = "ModifyWelcomePageView";
            _footer.ResumeLayout(false);
            _footer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_panel)).EndInit();
            _panel.ResumeLayout(false);
            _panel.PerformLayout();
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_modify.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_uninstall.Properties)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
