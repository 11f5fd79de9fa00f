/*
 * Uninstall options page with two check boxes, bound two-way to the KeepLicense and
 * KeepConfiguration flags. The configuration box changes its caption when HasAuxiliaryDBs is set.
 * The license box is shown only when the view model reports a license. The footer buttons run the
 * wizard's Previous, Next and Cancel commands.
 */
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using Install.Bootstrapper.Properties;
using System.Windows.Forms;

namespace Install.Bootstrapper.SetupWizard.Pages
{
    public class UninstallOptionsPageView : SetupWizardPageView
    {
        private System.ComponentModel.IContainer components;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private GarvanexLabel _caption;
        private GarvanexLabel _description;
        private GarvanexCheckEdit _keepConfiguration;
        private GarvanexCheckEdit _keepLicense;

        public UninstallOptionsPageView()
        {
            this.InitializeComponent();
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();
            this.ControlBindings.AddCommandBinding(_previous, this.SetupWizardViewModel.PreviousCommand, BindingOptions.FullBinding);
            this.ControlBindings.AddCommandBinding(_next, this.SetupWizardViewModel.NextCommand, BindingOptions.FullBinding);
            this.ControlBindings.AddCommandBinding(_cancel, this.SetupWizardViewModel.CancelCommand, BindingOptions.FullBinding);
            // The check box's EditValue is an object while KeepLicense is a bool.
            // OnPropertyChanged writes each tick to the view model immediately rather than on
            // validation.
            this.ControlBindings.AddBinding<GarvanexCheckEdit, object, ISetupWizardViewModel, bool>(_keepLicense, x => x.EditValue, this.SetupWizardViewModel, x => x.KeepLicense, null, null, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.ControlBindings.AddBinding<GarvanexCheckEdit, object, ISetupWizardViewModel, bool>(_keepConfiguration, x => x.EditValue, this.SetupWizardViewModel, x => x.KeepConfiguration, null, null, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            // When HasAuxiliaryDBs is true, the caption comes from Resources. Otherwise it is read
            // again from this page's own resource file under the same key InitializeComponent
            // used, so the caption returns to its designer text.
            this.ControlBindings.AddOneWayBinding<GarvanexCheckEdit, string, ISetupWizardViewModel, bool>(_keepConfiguration, x => x.Text, this.SetupWizardViewModel, x => x.HasAuxiliaryDBs, x => x ? Resources.UninstallOptionsPageView_KeepConfigurationAux : new System.ComponentModel.ComponentResourceManager(typeof(UninstallOptionsPageView)).GetString("_keepConfiguration.Properties.Caption"));
            // Visibility is read once at bind time and is not a binding, so a later change to
            // HasLicense does not show or hide the box.
            _keepLicense.Visible = this.SetupWizardViewModel.HasLicense;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UninstallOptionsPageView));
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._caption = new GarvanexLabel();
            this._description = new GarvanexLabel();
            this._keepConfiguration = new GarvanexCheckEdit();
            this._keepLicense = new GarvanexCheckEdit();
            this._footer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._keepConfiguration.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._keepLicense.Properties)).BeginInit();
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
            this._table.Controls.Add(this._keepConfiguration, 1, 3);
            this._table.Controls.Add(this._keepLicense, 1, 4);
            this._table.Name = "_table";
            // 
            // _caption
            // 
            this._table.SetColumnSpan(this._caption, 2);
            this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Primary;
            this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Title;
            resources.ApplyResources(this._caption, "_caption");
            this._caption.Name = "_caption";
            // 
            // _description
            // 
            resources.ApplyResources(this._description, "_description");
            this._table.SetColumnSpan(this._description, 2);
            this._description.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Secondary;
            this._description.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Normal;
            this._description.Name = "_description";
            // 
            // _keepConfiguration
            // 
            this._keepConfiguration.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Primary;
            this._keepConfiguration.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Normal;
            resources.ApplyResources(this._keepConfiguration, "_keepConfiguration");
            this._keepConfiguration.Name = "_keepConfiguration";
            this._keepConfiguration.Properties.AutoHeight = ((bool)(resources.GetObject("_keepConfiguration.Properties.AutoHeight")));
            this._keepConfiguration.Properties.AutoWidth = true;
            this._keepConfiguration.Properties.Caption = resources.GetString("_keepConfiguration.Properties.Caption");
            // 
            // _keepLicense
            // 
            this._keepLicense.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Primary;
            this._keepLicense.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Normal;
            resources.ApplyResources(this._keepLicense, "_keepLicense");
            this._keepLicense.Name = "_keepLicense";
            this._keepLicense.Properties.AutoHeight = ((bool)(resources.GetObject("_keepLicense.Properties.AutoHeight")));
            this._keepLicense.Properties.AutoWidth = true;
            this._keepLicense.Properties.Caption = resources.GetString("_keepLicense.Properties.Caption");
            // 
            // UninstallOptionsPageView
            // 
            resources.ApplyResources(this, "$this");
            this.IsExitVisible = false;
            this.Name = "UninstallOptionsPageView";
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).EndInit();
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._keepConfiguration.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._keepLicense.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
