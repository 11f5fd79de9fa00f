/*
 * Lets the user choose the install folder for setup. The Browse button opens a folder dialog
 * seeded from the view model. It rejects a folder on a non-local drive unless Ctrl is held, then
 * writes the chosen path, with a manufacturer/product subfolder appended, to InstallFolder.
 * BindViewModel wires the footer commands and binds the read-only text box two-way to
 * InstallFolder. It also shows the required space in the info label and disables both folder
 * controls during an upgrade.
 */
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using DevExpress.XtraEditors.DXErrorProvider;
using Install.Bootstrapper.Properties;
using System;
using System.IO;
using System.Windows.Forms;

namespace Install.Bootstrapper.SetupWizard.Pages
{
    public class DestinationFolderPageView : SetupWizardPageView
    {
        private System.ComponentModel.IContainer components;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private GarvanexLabel _caption;
        private GarvanexLabel _description;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _filenameTable;
        private GarvanexTextEdit _folder;
        private GarvanexSimpleButton _browse;
        private GarvanexLabel _filenameDescription;
        private GarvanexLabel _info;

        public DestinationFolderPageView()
        {
            this.InitializeComponent();
            _browse.Click += _browse_Click;
            _caption.AutoSize = true;
            _description.AutoSize = true;
            _filenameDescription.AutoSize = true;
        }

        private void _browse_Click(object sender, EventArgs e)
        {
            // Without a bound view model there is no SetupWizardViewModel to read or write, so the
            // click does nothing.
            if (!this.IsBound)
                return;
            // The dialog starts at the current InstallFolder only if that folder already exists on
            // disk; otherwise it starts at TargetFolder.
            var folderBrowserDialog = new FolderBrowserDialog
            {
                SelectedPath = Directory.Exists(this.SetupWizardViewModel.InstallFolder) ? this.SetupWizardViewModel.InstallFolder : this.SetupWizardViewModel.TargetFolder
            };
            if (folderBrowserDialog.ShowDialog(this.FindForm()) == DialogResult.OK)
            {
                // Only the root of the chosen path, such as C:\, is passed to CheckDiskLocal.
                // Holding Ctrl when the dialog closes skips this check, and the folder is accepted
                // anyway.
                if (!Helpers.CheckDiskLocal(Path.GetPathRoot(folderBrowserDialog.SelectedPath)) && !Control.ModifierKeys.HasFlag(Keys.Control))
                {
                    DialogUtils.ShowError(Resources.DestinationFolderPageView_NonLocalDisk_error);
                    return;
                }
                // Picking C:\Apps stores C:\Apps joined with the ToUi form of the subfolder
                // template. Picking a path that already ends in that form is stored unchanged, so
                // browsing twice does not nest the subfolder again.
                this.SetupWizardViewModel.InstallFolder = folderBrowserDialog.SelectedPath.EndsWith(@"\[ManufacturerName]\[ProductName]".ToUi()) ? folderBrowserDialog.SelectedPath : Path.Combine(folderBrowserDialog.SelectedPath, @"[ManufacturerName]\[ProductName]".ToUi());
            }
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();
            this.ControlBindings.AddCommandBinding(_previous, this.SetupWizardViewModel.PreviousCommand, BindingOptions.FullBinding);
            this.ControlBindings.AddCommandBinding(_next, this.SetupWizardViewModel.NextCommand, BindingOptions.FullBinding);
            this.ControlBindings.AddCommandBinding(_cancel, this.SetupWizardViewModel.CancelCommand, BindingOptions.FullBinding);
            // OnPropertyChanged pushes edits to InstallFolder at once. The box is read-only, so in
            // practice the value arrives from the Browse handler setting InstallFolder, and the
            // binding shows it here.
            this.ControlBindings.AddBinding<GarvanexTextEdit, string, ISetupWizardViewModel, string>(_folder, x => x.Text, this.SetupWizardViewModel, x => x.InstallFolder, null, null, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            // MinimumBytesRequired is formatted with the binary-bytes formatter and placed into
            // the resource format string.
            this.ControlBindings.AddOneWayBinding<GarvanexLabel, string, ISetupWizardViewModel, long>(_info, x => x.Text, this.SetupWizardViewModel, x => x.MinimumBytesRequired, x => string.Format(Resources.DestinationFolderPageView_Error_Format, x.FormatWith(Garvanex.Controls.UiGlobals.FormaterCollection.BinaryBytesFormatter)));
            // During an upgrade both the text box and the Browse button are disabled, which keeps
            // the folder as the view model set it.
            this.ControlBindings.AddOneWayBinding<GarvanexTextEdit, bool, ISetupWizardViewModel, bool>(_folder, x => x.Enabled, this.SetupWizardViewModel, x => x.IsUpgrade, x => !x);
            this.ControlBindings.AddOneWayBinding<GarvanexSimpleButton, bool, ISetupWizardViewModel, bool>(_browse, x => x.Enabled, this.SetupWizardViewModel, x => x.IsUpgrade, x => !x);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DestinationFolderPageView));
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._caption = new GarvanexLabel();
            this._filenameTable = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._folder = new GarvanexTextEdit();
            this._browse = new GarvanexSimpleButton();
            this._description = new GarvanexLabel();
            this._filenameDescription = new GarvanexLabel();
            this._info = new GarvanexLabel();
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
            this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Primary;
            this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Title;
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
            this._folder.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Primary;
            this._folder.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
            resources.ApplyResources(this._folder, "_folder");
            this._folder.Name = "_folder";
            this._folder.Properties.ReadOnly = true;
            this._folder.Properties.UseReadOnlyAppearance = false;
            // 
            // _browse
            // 
            this._browse.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Action;
            this._browse.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            resources.ApplyResources(this._browse, "_browse");
            this._browse.Name = "_browse";
            // 
            // _description
            // 
            resources.ApplyResources(this._description, "_description");
            this._table.SetColumnSpan(this._description, 2);
            this._description.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Secondary;
            this._description.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Normal;
            this._description.Name = "_description";
            // 
            // _filenameDescription
            // 
            resources.ApplyResources(this._filenameDescription, "_filenameDescription");
            this._table.SetColumnSpan(this._filenameDescription, 2);
            this._filenameDescription.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Secondary;
            this._filenameDescription.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Normal;
            this._filenameDescription.Name = "_filenameDescription";
            // 
            // _info
            // 
            resources.ApplyResources(this._info, "_info");
            this._table.SetColumnSpan(this._info, 2);
            this._info.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Secondary;
            this._info.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Normal;
            this._info.Name = "_info";
            // 
            // DestinationFolderPageView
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
