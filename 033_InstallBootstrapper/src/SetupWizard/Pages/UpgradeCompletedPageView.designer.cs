using System.ComponentModel;
using System.Drawing;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;

namespace Install.Bootstrapper.SetupWizard.Pages
{
    partial class UpgradeCompletedPageView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpgradeCompletedPageView));
            _table = new GarvanexTableLayoutPanel();
            _steps = new GarvanexScrollableControl();
            _stepsTable = new GarvanexTableLayoutPanel();
            _step3 = new GarvanexWizardItem();
            _caption = new GarvanexLabel();
            _description = new GarvanexLabel();
            _installLanguageLabel = new GarvanexLabel();
            _footer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_panel)).BeginInit();
            _panel.SuspendLayout();
            _table.SuspendLayout();
            _steps.SuspendLayout();
            _stepsTable.SuspendLayout();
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
            _table.Controls.Add(_steps, 1, 3);
            _table.Controls.Add(_caption, 1, 1);
            _table.Controls.Add(_description, 1, 2);
            _table.Controls.Add(_installLanguageLabel, 1, 4);
            _table.Name = "_table";
            // 
            // _steps
            // 
            _table.SetColumnSpan(_steps, 2);
            // 
            // _steps.Panel
            // 
            _steps.Panel.Controls.Add(_stepsTable);
            resources.ApplyResources(_steps, "_steps");
            _steps.Name = "_steps";
            _steps.TabStop = false;
            // 
            // _stepsTable
            // 
            resources.ApplyResources(_stepsTable, "_stepsTable");
            _stepsTable.Controls.Add(_step3, 0, 0);
            _stepsTable.Name = "_stepsTable";
            // 
            // _step3
            // 
            _step3.Appearance.BackColor = ((Color)(resources.GetObject("_step3.Appearance.BackColor")));
            _step3.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(_step3, "_step3");
            _step3.DoneBackColor = Color.FromArgb(137, 207, 154);
            _step3.Image = Garvanex.Images.icon_32_permissions;
            _step3.IsDone = true;
            _step3.Name = "_step3";
            _step3.UndoneBackColor = Color.WhiteSmoke;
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
            // _installLanguageLabel
            // 
            _table.SetColumnSpan(_installLanguageLabel, 2);
            _installLanguageLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ListCaption;
            _installLanguageLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Label;
            resources.ApplyResources(_installLanguageLabel, "_installLanguageLabel");
            _installLanguageLabel.Name = "_installLanguageLabel";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            IsCancelVisible = false;
            IsNextVisible = false;
            IsPreviousVisible = false;
            Name = "UpgradeCompletedPageView";
            Load += WelcomePageView_Load;
            _footer.ResumeLayout(false);
            _footer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_panel)).EndInit();
            _panel.ResumeLayout(false);
            _panel.PerformLayout();
            _table.ResumeLayout(false);
            _table.PerformLayout();
            _steps.ResumeLayout(false);
            _steps.PerformLayout();
            _stepsTable.ResumeLayout(false);
            _stepsTable.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private GarvanexTableLayoutPanel _table;
        private GarvanexLabel _caption;
        private GarvanexLabel _description;
        private GarvanexLabel _installLanguageLabel;
        private GarvanexScrollableControl _steps;
        private GarvanexTableLayoutPanel _stepsTable;
        private GarvanexWizardItem _step3;
    }
}
