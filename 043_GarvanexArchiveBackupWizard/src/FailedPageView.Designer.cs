namespace Garvanex.ArchiveBackupWizard
{
    using global::Garvanex.ArchiveBackupWizard.Properties;
    using global::Garvanex.Controls;
    using global::Garvanex.Controls.Controls;
    using global::Garvanex.Infrastructure.Bindings.Commands;
    using global::Garvanex.Infrastructure.Utililities;
    using global::System.ComponentModel;
    using global::System.Windows.Forms;

    public class FailedPageView : PageView
    {
        #region Fields (12)

        private GarvanexLabel _caption;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private GarvanexLabel _result;
        private GarvanexSimpleButton _restart;

        protected Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
        private IContainer components;
        protected Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _bottomTableLayout;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _next;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _cancel;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _previous;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _finish;
        private GarvanexLabel _description;

        #endregion Fields

        #region Constructors (1)

        public FailedPageView()
        {
            InitializeComponent();

            this.ViewModelBinding += OnViewModelBinding;
        }

        #endregion Constructors

        #region Methods (3)

        // Protected Methods (1) 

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

        // Private Methods (2) 

        private void OnViewModelBinding(object sender, System.EventArgs e)
        {
            this.ControlBindings.AddCommandBinding(_previous, this.ArchiveBackupViewModel, x => x.PreviousCommand, BindingOptions.WhenCanExecuteChanges, BindingOptions.EnableValidation);
            this.ControlBindings.AddCommandBinding(_next, this.ArchiveBackupViewModel, x => x.NextCommand, BindingOptions.WhenCanExecuteChanges, BindingOptions.EnableValidation);
            this.ControlBindings.AddCommandBinding(_cancel, this.ArchiveBackupViewModel, x => x.CancelCommand, BindingOptions.WhenCanExecuteChanges, BindingOptions.EnableValidation);
            this.ControlBindings.AddCommandBinding(_finish, this.ArchiveBackupViewModel, x => x.ExitCommand, BindingOptions.WhenCanExecuteChanges, BindingOptions.EnableValidation);
            this.ControlBindings.AddCommandBinding(_restart, this.ArchiveBackupViewModel, x => x.RestartCommand, BindingOptions.WhenCanExecuteChanges, BindingOptions.EnableValidation);

            this.ControlBindings.AddOneWayBinding(_result, x => x.Text, this.ArchiveBackupViewModel, x => x.ErrorCode, x => (object)string.Format(Properties.Resources.BackupFailedViewl_Backup_failed_format, x.FormatWith(UiGlobals.FormaterCollection.HexFormatter, null)));
            this.ControlBindings.AddOneWayBinding(_description, x => x.Text, this.ArchiveBackupViewModel, x => x.ErrorMessage, null);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FailedPageView));
            _footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            _bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            _next = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            _cancel = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            _previous = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            _finish = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            _table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            _caption = new Garvanex.Controls.Controls.GarvanexLabel();
            _result = new Garvanex.Controls.Controls.GarvanexLabel();
            _restart = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            _description = new Garvanex.Controls.Controls.GarvanexLabel();
            ((ISupportInitialize)_panel).BeginInit();
            _panel.SuspendLayout();
            _footer.Panel.SuspendLayout();
            _footer.SuspendLayout();
            _bottomTableLayout.SuspendLayout();
            _table.SuspendLayout();
            SuspendLayout();
            // 
            // _header
            // 
            resources.ApplyResources(_header, "_header");
            // 
            // _panel
            // 
            _panel.Controls.Add(_table);
            resources.ApplyResources(_panel, "_panel");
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
            _bottomTableLayout.Controls.Add(_finish, 4, 0);
            _bottomTableLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.GroupPanel;
            _bottomTableLayout.Name = "_bottomTableLayout";
            // 
            // _next
            // 
            resources.ApplyResources(_next, "_next");
            _next.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleButton;
            _next.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.NotSet;
            _next.Name = "_next";
            _next.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _cancel
            // 
            resources.ApplyResources(_cancel, "_cancel");
            _cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleButton;
            _cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.NotSet;
            _cancel.Name = "_cancel";
            _cancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _previous
            // 
            resources.ApplyResources(_previous, "_previous");
            _previous.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleButton;
            _previous.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.NotSet;
            _previous.Name = "_previous";
            _previous.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _finish
            // 
            resources.ApplyResources(_finish, "_finish");
            _finish.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleButton;
            _finish.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.NotSet;
            _finish.Name = "_finish";
            _finish.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _table
            // 
            resources.ApplyResources(_table, "_table");
            _table.BackColor = System.Drawing.Color.Transparent;
            _table.Controls.Add(_caption, 1, 1);
            _table.Controls.Add(_result, 1, 2);
            _table.Controls.Add(_restart, 1, 4);
            _table.Controls.Add(_description, 1, 3);
            _table.Name = "_table";
            _table.SetColumnSpan(_caption, 2);
            // 
            // _caption
            // 
            _caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefinitionTitle;
            _caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ModalDialogCaption;
            _caption.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(_caption, "_caption");
            _caption.Name = "_caption";
            // 
            // _result
            // 
            resources.ApplyResources(_result, "_result");
            _table.SetColumnSpan(_result, 2);
            _result.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefinitionContent;
            _result.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ModalDialogContent;
            _result.Name = "_result";
            // 
            // _restart
            // 
            resources.ApplyResources(_restart, "_restart");
            _restart.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleButton2;
            _restart.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.NotSet;
            _restart.Name = "_restart";
            // 
            // _description
            // 
            resources.ApplyResources(_description, "_description");
            _description.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefinitionContent;
            _description.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ModalDialogContent;
            _description.Name = "_description";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_footer);
            Name = "FailedPageView";
            Controls.SetChildIndex(_footer, 0);
            Controls.SetChildIndex(_header, 0);
            Controls.SetChildIndex(_panel, 0);
            ((ISupportInitialize)_panel).EndInit();
            _panel.ResumeLayout(false);
            _panel.PerformLayout();
            _footer.Panel.ResumeLayout(false);
            _footer.Panel.PerformLayout();
            _footer.ResumeLayout(false);
            _footer.PerformLayout();
            _bottomTableLayout.ResumeLayout(false);
            _bottomTableLayout.PerformLayout();
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion Methods
    }
}
