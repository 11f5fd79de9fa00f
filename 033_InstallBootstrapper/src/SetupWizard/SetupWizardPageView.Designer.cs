namespace Install.Bootstrapper.SetupWizard
{
    partial class SetupWizardPageView
    {
      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupWizardPageView));
            _footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            _bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            _next = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            _cancel = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            _previous = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            _exit = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            _header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            _headerCommandFlow = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            _help = new Garvanex.Controls.Controls.GarvanexHeaderIconButton();
            _panel = new Garvanex.Controls.Controls.GarvanexPanel();
            _footer.Panel.SuspendLayout();
            _footer.SuspendLayout();
            _bottomTableLayout.SuspendLayout();
            _header.ControlPanel.SuspendLayout();
            _headerCommandFlow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_panel).BeginInit();
            SuspendLayout();
            // 
            // _footer
            // 
            resources.ApplyResources(_footer, "_footer");
            _footer.Name = "_footer";
            // 
            // _footer.Panel
            // 
            resources.ApplyResources(_footer.Panel, "_footer.Panel");
            _footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
            _footer.Panel.Controls.Add(_bottomTableLayout);
            _footer.Panel.Name = "Panel";
            // 
            // _bottomTableLayout
            // 
            resources.ApplyResources(_bottomTableLayout, "_bottomTableLayout");
            _bottomTableLayout.BackColor = System.Drawing.Color.Transparent;
            _bottomTableLayout.Controls.Add(_next, 2, 0);
            _bottomTableLayout.Controls.Add(_cancel, 3, 0);
            _bottomTableLayout.Controls.Add(_previous, 1, 0);
            _bottomTableLayout.Controls.Add(_exit, 4, 0);
            _bottomTableLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Basic;
            _bottomTableLayout.LineColor = System.Drawing.Color.Empty;
            _bottomTableLayout.LineWidth = 0F;
            _bottomTableLayout.Name = "_bottomTableLayout";
            // 
            // _next
            // 
            resources.ApplyResources(_next, "_next");
            _next.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Primary;
            _next.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.BasicButton;
            _next.Name = "_next";
            _next.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _cancel
            // 
            resources.ApplyResources(_cancel, "_cancel");
            _cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Primary;
            _cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.BasicButton;
            _cancel.Name = "_cancel";
            _cancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _previous
            // 
            resources.ApplyResources(_previous, "_previous");
            _previous.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Primary;
            _previous.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.BasicButton;
            _previous.Name = "_previous";
            _previous.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _exit
            // 
            resources.ApplyResources(_exit, "_exit");
            _exit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Primary;
            _exit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.BasicButton;
            _exit.Name = "_exit";
            _exit.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _header
            // 
            resources.ApplyResources(_header, "_header");
            // 
            // _header.Panel
            // 
            resources.ApplyResources(_header.ControlPanel, "_header.Panel");
            _header.ControlPanel.Controls.Add(_headerCommandFlow);
            _header.ControlPanel.Name = "Panel";
            _header.DrawLine = true;
            _header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Alert;
            _header.IsFormHeader = true;
            _header.Name = "_header";
            _header.TabStop = false;
            // 
            // _headerCommandFlow
            // 
            resources.ApplyResources(_headerCommandFlow, "_headerCommandFlow");
            _headerCommandFlow.Controls.Add(_help);
            _headerCommandFlow.Name = "_headerCommandFlow";
            // 
            // _help
            // 
            _help.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("_help.Appearance.Image")));
            _help.Appearance.Options.UseDisabledImage = true;
            _help.Appearance.Options.UseHoverImage = true;
            _help.Appearance.Options.UseImage = true;
            _help.Appearance.Options.UsePressedImage = true;
            _help.DialogResult = System.Windows.Forms.DialogResult.None;
            _help.Image = global::Garvanex.Images.icon_16_question;
            _help.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            resources.ApplyResources(_help, "_help");
            _help.Name = "_help";
            // 
            // _panel
            // 
            resources.ApplyResources(_panel, "_panel");
            _panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            _panel.ContentImage = global::Garvanex.Images.bg_275_setup;
            _panel.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            _panel.ContentImageOffset = new System.Drawing.Point(20, 20);
            _panel.Name = "_panel";
            // 
            // SetupWizardPageView
            // 
            Controls.Add(_panel);
            Controls.Add(_footer);
            Controls.Add(_header);
            resources.ApplyResources(this, "$this");
            Name = "SetupWizardPageView";
            _footer.Panel.ResumeLayout(false);
            _footer.Panel.PerformLayout();
            _footer.ResumeLayout(false);
            _footer.PerformLayout();
            _bottomTableLayout.ResumeLayout(false);
            _bottomTableLayout.PerformLayout();
            _header.ControlPanel.ResumeLayout(false);
            _header.ControlPanel.PerformLayout();
            _headerCommandFlow.ResumeLayout(false);
            _headerCommandFlow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_panel).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        protected Garvanex.Controls.UserControls.GarvanexViewHeaderControl _header;
        protected Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
        protected internal Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _bottomTableLayout;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _next;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _cancel;
        protected Garvanex.Controls.Controls.GarvanexPanel _panel;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _previous;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _exit;
        private Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel _headerCommandFlow;
        private Garvanex.Controls.Controls.GarvanexHeaderIconButton _help;
    }
}
