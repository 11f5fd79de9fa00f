using Install.Bootstrapper.Properties;

namespace Install.Bootstrapper.SetupWizard.Pages
{
    partial class ComponentSelectionPageView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.Controls.GarvanexLabel _caption;
        private Garvanex.Controls.Controls.GarvanexLabel _description;
        private Garvanex.Controls.Controls.GarvanexComponentTree _components;
        private Garvanex.Controls.Controls.GarvanexLabel _info;
        private Garvanex.Controls.Controls.GarvanexLabel _installLanguageLabel;
        private Garvanex.Controls.Controls.GarvanexLookupEdit _language;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComponentSelectionPageView));
            _table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            _caption = new Garvanex.Controls.Controls.GarvanexLabel();
            _description = new Garvanex.Controls.Controls.GarvanexLabel();
            _components = new Garvanex.Controls.Controls.GarvanexComponentTree();
            _info = new Garvanex.Controls.Controls.GarvanexLabel();
            _installLanguageLabel = new Garvanex.Controls.Controls.GarvanexLabel();
            _language = new Garvanex.Controls.Controls.GarvanexLookupEdit();
            _footer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_panel)).BeginInit();
            _panel.SuspendLayout();
            _table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_language.Properties)).BeginInit();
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
            _table.Controls.Add(_components, 1, 3);
            _table.Controls.Add(_info, 1, 6);
            _table.Controls.Add(_installLanguageLabel, 1, 4);
            _table.Controls.Add(_language, 1, 5);
            _table.Name = "_table";
            // 
            // _caption
            // 
            resources.ApplyResources(_caption, "_caption");
            _table.SetColumnSpan(_caption, 2);
            _caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.title_label;
            _caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.wizard_caption;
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
            // _components
            // 
            _components.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_components.Appearance.BackColor")));
            _components.Appearance.Options.UseBackColor = true;
            _table.SetColumnSpan(_components, 2);
            resources.ApplyResources(_components, "_components");
            _components.Name = "_components";
            // 
            // _info
            // 
            resources.ApplyResources(_info, "_info");
            _table.SetColumnSpan(_info, 2);
            _info.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.subtitle_label;
            _info.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.wizard_description;
            _info.Name = "_info";
            // 
            // _installLanguageLabel
            // 
            resources.ApplyResources(_installLanguageLabel, "_installLanguageLabel");
            _table.SetColumnSpan(_installLanguageLabel, 2);
            _installLanguageLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.subtitle_label;
            _installLanguageLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.wizard_description;
            _installLanguageLabel.Name = "_installLanguageLabel";
            // 
            // _language
            // 
            _table.SetColumnSpan(_language, 2);
            _language.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.subtitle_label;
            _language.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.wizard_label_control;
            resources.ApplyResources(_language, "_language");
            _language.Name = "_language";
            _language.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("_language.Properties.Buttons"))))});
            // 
            // ComponentSelectionPageView
            // 
            resources.ApplyResources(this, "$this");
            IsExitVisible = false;
            Name = "ComponentSelectionPageView";
            _footer.ResumeLayout(false);
            _footer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_panel)).EndInit();
            _panel.ResumeLayout(false);
            _panel.PerformLayout();
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_language.Properties)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
