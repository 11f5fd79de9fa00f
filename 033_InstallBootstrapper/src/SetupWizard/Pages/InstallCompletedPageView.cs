/*
 * Shows the setup wizard's final page after an install: a caption, a description, a language label
 * and a scrollable list of three wizard items, all already marked done. The constructor builds the
 * layout from resources. On Load the steps host is resized. Binding ties the inherited exit button
 * to the view model's ExitCommand, while Cancel, Next and Previous are hidden.
 */
#region Usings

using System;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings.Commands;
using DevExpress.Utils;
using DevExpress.XtraEditors;

#endregion Usings

namespace Install.Bootstrapper.SetupWizard.Pages
{
    public class InstallCompletedPageView : SetupWizardPageView
    {
        #region Constructors

        public InstallCompletedPageView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on Load, after InitializeComponent has applied the resource sizes, so the steps
        /// table's MinimumSize is set and the scroll host takes exactly that height.
        /// </summary>
        private void WelcomePageView_Load(object sender, EventArgs e)
        {
            _steps.Height = _stepsTable.MinimumSize.Height;
        }

        #endregion Constructors

        #region Protected Methods

        protected override void BindViewModel()
        {
            base.BindViewModel();

            // Base bindings are added first; the exit button is then the one command-bound button
            // here, since the other navigation buttons are hidden.
            ControlBindings.AddCommandBinding(_exit, SetupWizardViewModel.ExitCommand, BindingOptions.OneWay);
        }

        protected override void Dispose(bool disposing)
        {
            // The component container is disposed only on an explicit Dispose, not from a
            // finalizer; the base class then disposes its own part.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void UnbindViewModel()
        {
            base.UnbindViewModel();
        }

        #endregion Protected Methods

        #region Methods

        /// <summary>
        /// Every container is suspended before children are added and resumed in the same nesting
        /// at the end, so layout runs once; the steps fill rows 0 to 2 of the inner table with
        /// IsDone set.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallCompletedPageView));
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._steps = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._stepsTable = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._step3 = new Garvanex.Controls.UserControls.GarvanexWizardItem();
            this._step2 = new Garvanex.Controls.UserControls.GarvanexWizardItem();
            this._step1 = new Garvanex.Controls.UserControls.GarvanexWizardItem();
            this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
            this._description = new Garvanex.Controls.Controls.GarvanexLabel();
            this._installLanguageLabel = new Garvanex.Controls.Controls.GarvanexLabel();
            this._footer.SuspendLayout();
            this._panel.BeginInit();
            this._panel.SuspendLayout();
            this._table.SuspendLayout();
            this._steps.SuspendLayout();
            this._stepsTable.SuspendLayout();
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
            this._table.Controls.Add(this._steps, 1, 3);
            this._table.Controls.Add(this._caption, 1, 1);
            this._table.Controls.Add(this._description, 1, 2);
            this._table.Controls.Add(this._installLanguageLabel, 1, 4);
            this._table.Name = "_table";
            this._table.SetColumnSpan(this._steps, 2);
            // 
            // _steps
            // 
            this._steps.Panel.Controls.Add(this._stepsTable);
            resources.ApplyResources(this._steps, "_steps");
            this._steps.Name = "_steps";
            this._steps.TabStop = false;
            // 
            // _stepsTable
            // 
            resources.ApplyResources(this._stepsTable, "_stepsTable");
            this._stepsTable.Controls.Add(this._step3, 0, 2);
            this._stepsTable.Controls.Add(this._step2, 0, 1);
            this._stepsTable.Controls.Add(this._step1, 0, 0);
            this._stepsTable.Name = "_stepsTable";
            // 
            // _step3
            // 
            this._step3.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_step3.Appearance.BackColor")));
            this._step3.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this._step3, "_step3");
            this._step3.DoneBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(207)))), ((int)(((byte)(154)))));
            this._step3.Image = Garvanex.Images.icon_32_permissions;
            this._step3.IsDone = true;
            this._step3.Name = "_step3";
            this._step3.UndoneBackColor = System.Drawing.Color.WhiteSmoke;
            // 
            // _step2
            // 
            this._step2.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_step2.Appearance.BackColor")));
            this._step2.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this._step2, "_step2");
            this._step2.DoneBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(207)))), ((int)(((byte)(154)))));
            this._step2.Image = Garvanex.Images.icon_32_directory;
            this._step2.IsDone = true;
            this._step2.Name = "_step2";
            this._step2.UndoneBackColor = System.Drawing.Color.WhiteSmoke;
            // 
            // _step1
            // 
            this._step1.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_step1.Appearance.BackColor")));
            this._step1.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this._step1, "_step1");
            this._step1.DoneBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(207)))), ((int)(((byte)(154)))));
            this._step1.Image = Garvanex.Images.icon_32_licence_agreement;
            this._step1.IsDone = true;
            this._step1.Name = "_step1";
            this._step1.UndoneBackColor = System.Drawing.Color.WhiteSmoke;
            // 
            // _caption
            // 
            this._table.SetColumnSpan(this._caption, 2);
            this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Bold;
            this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.CaptionFont;
            resources.ApplyResources(this._caption, "_caption");
            this._caption.Name = "_caption";
            // 
            // _description
            // 
            resources.ApplyResources(this._description, "_description");
            this._table.SetColumnSpan(this._description, 2);
            this._description.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Italic;
            this._description.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.PanelFont;
            this._description.Name = "_description";
            // 
            // _installLanguageLabel
            // 
            this._table.SetColumnSpan(this._installLanguageLabel, 2);
            this._installLanguageLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Italic;
            this._installLanguageLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.PanelFont;
            resources.ApplyResources(this._installLanguageLabel, "_installLanguageLabel");
            this._installLanguageLabel.Name = "_installLanguageLabel";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            IsCancelVisible = false;
            IsNextVisible = false;
            IsPreviousVisible = false;
            this.Name = "InstallCompletedPageView";
            this.Load += new System.EventHandler(this.WelcomePageView_Load);
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            this._panel.EndInit();
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            this._steps.ResumeLayout(false);
            this._steps.PerformLayout();
            this._stepsTable.ResumeLayout(false);
            this._stepsTable.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Methods

        #region Private Fields

        private System.ComponentModel.IContainer components;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.Controls.GarvanexLabel _caption;
        private Garvanex.Controls.Controls.GarvanexLabel _description;
        private Garvanex.Controls.Controls.GarvanexLabel _installLanguageLabel;
        private Garvanex.Controls.Controls.GarvanexScrollableControl _steps;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _stepsTable;
        private Garvanex.Controls.UserControls.GarvanexWizardItem _step3;
        private Garvanex.Controls.UserControls.GarvanexWizardItem _step2;
        private Garvanex.Controls.UserControls.GarvanexWizardItem _step1;

        #endregion Private Fields
    }
}
