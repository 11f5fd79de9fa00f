/*
 * Wizard page where the user picks the installation folder, which is shown in a read-only text box
 * two-way bound to InstallFolder and changed through a folder browser. A label reports the minimum
 * disk space required, formatted as binary bytes. Both the text box and the browse button are
 * disabled during an upgrade. The click handler writes the chosen path back to the view model, and
 * bindings are made in BindViewModel.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Infrastructure.Utililities;
using Install.Bootstrapper.Properties;

namespace Install.Bootstrapper.SetupWizard.Pages
{
    public class HttpPortPageView : SetupWizardPageView
    {
        private IContainer components;
        private GarvanexTableLayoutPanel _table;
        private GarvanexLabel _caption;
        private GarvanexLabel _description;
        private GarvanexTableLayoutPanel _filenameTable;
        private GarvanexTextEdit _folder;
        private GarvanexSimpleButton _browse;
        private GarvanexLabel _filenameDescription;
        private GarvanexLabel _info;

        public HttpPortPageView()
        {
            InitializeComponent();
            _browse.Click += _browse_Click;
            // Set after InitializeComponent so that these values override whatever the resources
            // applied.
            _caption.AutoSize = true;
            _description.AutoSize = true;
            _filenameDescription.AutoSize = true;
        }

        private void _browse_Click(object sender, EventArgs e)
        {
            // Clicks before the view model is bound are ignored, because the handler reads and
            // writes SetupWizardViewModel.
            if (!IsBound)
            {
                return;
            }

            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            // Starts the dialog at the current InstallFolder if that folder exists on disk,
            // otherwise at TargetFolder.
            folderDialog.SelectedPath = Directory.Exists(SetupWizardViewModel.InstallFolder) ? SetupWizardViewModel.InstallFolder : SetupWizardViewModel.TargetFolder;

            if (folderDialog.ShowDialog(FindForm()) == DialogResult.OK)
            {
                // Appends the ToUi form of the manufacturer and product suffix unless the chosen
                // path already ends with it, so browsing again from an already proposed folder
                // does not nest the suffix twice.
                SetupWizardViewModel.InstallFolder = folderDialog.SelectedPath.EndsWith("\\[ManufacturerName]\\[ProductName]".ToUi()) ? folderDialog.SelectedPath : Path.Combine(folderDialog.SelectedPath, "[ManufacturerName]\\[ProductName]".ToUi());
            }
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();

            ControlBindings.AddCommandBinding(_previous, SetupWizardViewModel.PreviousCommand);
            ControlBindings.AddCommandBinding(_next, SetupWizardViewModel.NextCommand);
            ControlBindings.AddCommandBinding(_cancel, SetupWizardViewModel.CancelCommand);

            ControlBindings.AddBinding(_folder, x => x.Text, SetupWizardViewModel, x => x.InstallFolder);
            ControlBindings.AddOneWayBinding(_info, x => x.Text, SetupWizardViewModel, x => x.MinimumBytesRequired, x => string.Format(Resources.DestinationFolderPageView_Error_Format, x.FormatWith(UiGlobals.FormaterCollection.BinaryBytesFormatter)));
            ControlBindings.AddOneWayBinding(_folder, x => x.Enabled, SetupWizardViewModel, x => x.IsUpgrade, x => !x);
            ControlBindings.AddOneWayBinding(_browse, x => x.Enabled, SetupWizardViewModel, x => x.IsUpgrade, x => !x);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Install.Bootstrapper.SetupWizard.Pages.DestinationFolderPageView));
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
            this._filenameTable = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._folder = new Garvanex.Controls.Controls.GarvanexTextEdit();
            this._browse = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._description = new Garvanex.Controls.Controls.GarvanexLabel();
            this._filenameDescription = new Garvanex.Controls.Controls.GarvanexLabel();
            this._info = new Garvanex.Controls.Controls.GarvanexLabel();
            this._footer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._table.SuspendLayout();
            this._filenameTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._folder.Properties)).BeginInit();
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
            this._table.Controls.Add(this._filenameTable, 1, 4);
            this._table.Controls.Add(this._description, 1, 2);
            this._table.Controls.Add(this._filenameDescription, 1, 3);
            this._table.Controls.Add(this._info, 1, 5);
            this._table.Name = "_table";
            // 
            // _caption
            // 
            resources.ApplyResources(this._caption, "_caption");
            this._table.SetColumnSpan(this._caption, 2);
            this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Wizard;
            this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.LabelStyle4;
            this._caption.Name = "_caption";
            // 
            // _filenameTable
            // 
            resources.ApplyResources(this._filenameTable, "_filenameTable");
            this._table.SetColumnSpan(this._filenameTable, 2);
            this._filenameTable.Controls.Add(this._folder, 0, 0);
            this._filenameTable.Controls.Add(this._browse, 1, 0);
            this._filenameTable.Name = "_filenameTable";
            // 
            // _folder
            // 
            this._folder.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Wizard;
            this._folder.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.TextEditStyle;
            resources.ApplyResources(this._folder, "_folder");
            this._folder.Name = "_folder";
            this._folder.Properties.ReadOnly = true;
            this._folder.Properties.UseReadOnlyAppearance = false;
            // 
            // _browse
            // 
            this._browse.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.BrowseButton;
            this._browse.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.SimpleButtonStyle2;
            resources.ApplyResources(this._browse, "_browse");
            this._browse.Name = "_browse";
            // 
            // _description
            // 
            resources.ApplyResources(this._description, "_description");
            this._table.SetColumnSpan(this._description, 2);
            this._description.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.KCLMStyle;
            this._description.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.LabelStyle2;
            this._description.Name = "_description";
            // 
            // _filenameDescription
            // 
            resources.ApplyResources(this._filenameDescription, "_filenameDescription");
            this._table.SetColumnSpan(this._filenameDescription, 2);
            this._filenameDescription.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.KCLMStyle;
            this._filenameDescription.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.LabelStyle2;
            this._filenameDescription.Name = "_filenameDescription";
            // 
            // _info
            // 
            resources.ApplyResources(this._info, "_info");
            this._table.SetColumnSpan(this._info, 2);
            this._info.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.KCLMStyle;
            this._info.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.LabelStyle2;
            this._info.Name = "_info";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.IsExitVisible = false;
            this.Name = "DestinationFolderPageView";
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).EndInit();
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            this._filenameTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._folder.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
