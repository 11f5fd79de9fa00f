namespace Garvanex.Wizards.Wizards.HardwareWizard
{
    using System;
    using Garvanex.Controls.Controls;
    using Garvanex.Controls.Layouts;
    using Garvanex.Controls.UserControls;
    using Garvanex.Infrastructure.Bindings.Commands;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.DXErrorProvider;

    /// <summary>
    /// Represents the HardwareWizard view.
    /// </summary>
    public class PageView : GarvanexXtraView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="PageView"/> class.
        /// </summary>
        public PageView()
        {
            this.InitializeComponent();
            this.ViewModelBinding += this.PageView_ViewModelBinding;
            this.ViewModelUnbinding += this.PageView_ViewModelUnbinding;
        }

        /// <summary>
        /// Called when the ViewModel gets unbound.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PageView_ViewModelUnbinding(object sender, EventArgs e)
        {
            this.ControlBindings.Clear();
        }

        /// <summary>
        /// Binds the view to the ViewModel before the it is shown first time.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PageView_ViewModelBinding(object sender, EventArgs e)
        {
            var vm = (HardwareWizardViewModel)this.ViewModel;

            // HelpCommand bound to help button
            this.ControlBindings.AddCommandBinding(this._help, vm, x => x.HelpCommand, BindingOptions.None, BindingOptions.Toggle);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageView));
            this._header = new GarvanexViewHeaderControl();
            this._headerCommandFlow = new GarvanexFlowLayoutPanel();
            this._help = new GarvanexHeaderIconButton();
            this._panel = new GarvanexPanel();
            this._header.ControlPanel.SuspendLayout();
            this._headerCommandFlow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this.SuspendLayout();
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            // 
            // _header.ControlPanel
            // 
            resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
            this._header.ControlPanel.Controls.Add(this._headerCommandFlow);
            this._header.ControlPanel.Name = "Panel";
            this._header.DrawLine = true;
            this._header.HeaderMode = GarvanexViewHeaderControl.ViewHeaderControlMode.TitleAndDescription;
            this._header.IsFormHeader = true;
            this._header.Name = "_header";
            this._header.TabStop = false;
            // 
            // _headerCommandFlow
            // 
            resources.ApplyResources(this._headerCommandFlow, "_headerCommandFlow");
            this._headerCommandFlow.Controls.Add(this._help);
            this._headerCommandFlow.Name = "_headerCommandFlow";
            // 
            // _help
            // 
            this._help.Appearance.DisabledImage = ((System.Drawing.Image)(resources.GetObject("_help.Appearance.DisabledImage")));
            this._help.Appearance.HoverImage = ((System.Drawing.Image)(resources.GetObject("_help.Appearance.HoverImage")));
            this._help.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("_help.Appearance.Image")));
            this._help.Appearance.PressedImage = ((System.Drawing.Image)(resources.GetObject("_help.Appearance.PressedImage")));
            this._help.DialogResult = System.Windows.Forms.DialogResult.None;
            this._help.Image = ((System.Drawing.Image)(resources.GetObject("_help.Image")));
            this._help.ImageAlignToText = ImageAlignToText.LeftCenter;
            this._help.Inflate = 0;
            this._help.IsRounded = false;
            resources.ApplyResources(this._help, "_help");
            this._help.Name = "_help";
            // 
            // _panel
            // 
            resources.ApplyResources(this._panel, "_panel");
            this._panel.BorderStyle = BorderStyles.NoBorder;
            this._panel.ContentImage = ((System.Drawing.Image)(resources.GetObject("_panel.ContentImage")));
            this._panel.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this._panel.ContentImageOffset = new System.Drawing.Point(20, 20);
            this._panel.Name = "_panel";
            // 
            // PageView
            // 
            this.Controls.Add(this._panel);
            this.Controls.Add(this._header);
            resources.ApplyResources(this, "$this");
            this.Name = "PageView";
            this._header.ControlPanel.ResumeLayout(false);
            this._header.ControlPanel.PerformLayout();
            this._headerCommandFlow.ResumeLayout(false);
            this._headerCommandFlow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The command flow panel.
        /// </summary>
        private GarvanexFlowLayoutPanel _headerCommandFlow;

        /// <summary>
        /// The panel.
        /// </summary>
        protected GarvanexPanel _panel;

        /// <summary>
        /// The header.
        /// </summary>
        protected GarvanexViewHeaderControl _header;

        /// <summary>
        /// The help button.
        /// </summary>
        private GarvanexHeaderIconButton _help;
        #endregion
    }
}
