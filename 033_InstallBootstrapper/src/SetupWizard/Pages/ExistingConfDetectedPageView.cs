/*
 * Wizard page that shows an existing configuration in a read-only memo and lets the user either
 * use it or ignore it. The two check boxes act as one radio group whose value is two-way bound to
 * IgnoreExistingConfiguration. Enablement, the page image, the caption and the memo text follow
 * view-model properties one way, and all bindings are made in BindViewModel.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;

namespace Install.Bootstrapper.SetupWizard.Pages
{
    public class ExistingConfDetectedPageView : SetupWizardPageView
    {
        /// <summary>
        /// Maps _use to false and _ignore to true, so checking either box writes the matching flag
        /// to IgnoreExistingConfiguration.
        /// </summary>
        private readonly CheckEditGroup<bool?> _radioEditGroup;
        private IContainer components;
        private GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.Controls.GarvanexLabel _selectAnAction;
        private GarvanexCheckBox _use;
        private GarvanexCheckBox _ignore;
        private Garvanex.Controls.Controls.GarvanexMemoEdit _configuration;
        private Garvanex.Controls.Controls.GarvanexLabel _caption;

        public ExistingConfDetectedPageView()
        {
            InitializeComponent();
            // Built after InitializeComponent because the group needs the check boxes' CheckEdit
            // instances to exist.
            _radioEditGroup = new CheckEditGroup<bool?>
            {
              {_use.CheckEdit,false },
              {_ignore.CheckEdit,true }
            };
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();
            ControlBindings.AddNotifyPropertyChangedBinding(_radioEditGroup, x => x.Value, SetupWizardViewModel, x => x.IgnoreExistingConfiguration,null, null,
              ControlUpdateMode.OnPropertyChanged, ControlUpdateMode.OnPropertyChanged);
            // Use can be picked only for a valid configuration, while Ignore needs only a detected
            // one; the page image shows Check when the configuration is valid and Wrong otherwise.
            ControlBindings.AddOneWayBinding(_use, x => x.Enabled, SetupWizardViewModel, x => x.IsConfigurationValid, null);
            ControlBindings.AddOneWayBinding(_ignore, x => x.Enabled, SetupWizardViewModel, x => x.IsConfigurationDetected, null);
            ControlBindings.AddOneWayBinding(this, x => x.ContentImageType, SetupWizardViewModel, x => x.IsConfigurationValid, valid =>(ContentImageType)(valid?ContentImageType.Check:ContentImageType.Wrong));

            ControlBindings.AddOneWayBinding(_caption, x => x.Text, SetupWizardViewModel, x => x.StepCaption, null);
            ControlBindings.AddOneWayBinding(_configuration, x => x.EditValue, SetupWizardViewModel, x => x.ExistingConfigurationInformation, null);

            // The navigation buttons come from the base page, and each forwards to the wizard's
            // matching command.
            ControlBindings.AddCommandBinding(_previous, SetupWizardViewModel.PreviousCommand);
            ControlBindings.AddCommandBinding(_next, SetupWizardViewModel.NextCommand);
            ControlBindings.AddCommandBinding(_cancel, SetupWizardViewModel.CancelCommand);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Install.Bootstrapper.SetupWizard.Pages.ExistingConfDetectedPageView));
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._selectAnAction = new Garvanex.Controls.Controls.GarvanexLabel();
            this._use = new Garvanex.Controls.UserControls.GarvanexCheckBox();
            this._ignore = new Garvanex.Controls.UserControls.GarvanexCheckBox();
            this._configuration = new Garvanex.Controls.Controls.GarvanexMemoEdit();
            this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
            this._footer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._configuration.Properties)).BeginInit();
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
            this._table.Controls.Add(this._selectAnAction, 1, 3);
            this._table.Controls.Add(this._use, 1, 4);
            this._table.Controls.Add(this._ignore, 1, 5);
            this._table.Controls.Add(this._configuration, 1, 2);
            this._table.Controls.Add(this._caption, 1, 1);
            this._table.Name = "_table";
            // 
            // _selectAnAction
            // 
            resources.ApplyResources(this._selectAnAction, "_selectAnAction");
            this._table.SetColumnSpan(this._selectAnAction, 2);
            this._selectAnAction.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.KCLMStyle;
            this._selectAnAction.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.LabelStyle2;
            this._selectAnAction.Name = "_selectAnAction";
            // 
            // _use
            // 
            resources.ApplyResources(this._use, "_use");
            this._use.Checked = false;
            this._use.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this._table.SetColumnSpan(this._use, 2);
            this._use.IsDescriptionVisible = true;
            this._use.Name = "_use";
            // 
            // _ignore
            // 
            resources.ApplyResources(this._ignore, "_ignore");
            this._ignore.Checked = false;
            this._ignore.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this._table.SetColumnSpan(this._ignore, 2);
            this._ignore.IsDescriptionVisible = true;
            this._ignore.Name = "_ignore";
            // 
            // _configuration
            // 
            this._configuration.AutoScrollBars = true;
            this._table.SetColumnSpan(this._configuration, 2);
            this._configuration.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.KCLMStyle;
            this._configuration.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.MemoStyle;
            resources.ApplyResources(this._configuration, "_configuration");
            this._configuration.Name = "_configuration";
            this._configuration.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.False;
            this._configuration.Properties.LinesCount = 5;
            this._configuration.Properties.ReadOnly = true;
            this._configuration.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // _caption
            // 
            this._table.SetColumnSpan(this._caption, 2);
            this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Wizard;
            this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.LabelStyle4;
            resources.ApplyResources(this._caption, "_caption");
            this._caption.Name = "_caption";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.IsExitVisible = false;
            this.Name = "ExistingConfigurationDetectedPageView";
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).EndInit();
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._configuration.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
