namespace Garvanex.ArchiveBackupWizard
{
    using global::Garvanex.ArchiveBackupWizard;
    using global::Garvanex.Controls;
    using global::Garvanex.Controls.Controls;
    using global::Garvanex.Infrastructure.Bindings.Commands;
    using global::System.ComponentModel;
    using global::System.Windows.Forms;

    public class CompletedPageView : PageView
    {
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private GarvanexLabel _caption;
        private GarvanexLabel _description;

        protected Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
        private IContainer components;
        protected Garvanex.Controls.Layouts.GarvanexTableLayoutPanel garvanexTableLayoutPanel1;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _next;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _cancel;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _previous;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _finish;

        public CompletedPageView()
        {
            InitializeComponent();

            ViewModelBinding += CompletedPageView_ViewModelBinding;
        }

        void CompletedPageView_ViewModelBinding(object sender, System.EventArgs e)
        {
            this.ControlBindings.AddCommandBinding(_previous, this.ArchiveBackupViewModel, x => x.PreviousCommand, BindingOptions.WhenCanExecuteChanges, BindingOptions.EnableValidation);
            this.ControlBindings.AddCommandBinding(_next, this.ArchiveBackupViewModel, x => x.NextCommand, BindingOptions.WhenCanExecuteChanges, BindingOptions.EnableValidation);
            this.ControlBindings.AddCommandBinding(_cancel, this.ArchiveBackupViewModel, x => x.CancelCommand, BindingOptions.WhenCanExecuteChanges, BindingOptions.EnableValidation);
            this.ControlBindings.AddCommandBinding(_finish, this.ArchiveBackupViewModel, x => x.ExitCommand, BindingOptions.WhenCanExecuteChanges, BindingOptions.EnableValidation);

            this.ControlBindings.AddBinding(this, x => x.HeaderCaption, this.ArchiveBackupViewModel, x => x.Completed.Header, null, null, DataSourceUpdateMode.OnPropertyChanged, false);
            this.ControlBindings.AddBinding(_caption, x => x.Text, this.ArchiveBackupViewModel, x => x.Completed.Caption, null, null, DataSourceUpdateMode.OnPropertyChanged, false);
            this.ControlBindings.AddBinding(_description, x => x.Text, this.ArchiveBackupViewModel, x => x.Completed.Description, null, null, DataSourceUpdateMode.OnPropertyChanged, false);
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompletedPageView));
            _footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            garvanexTableLayoutPanel1 = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            _next = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            _cancel = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            _previous = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            _finish = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            _table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            _caption = new Garvanex.Controls.Controls.GarvanexLabel();
            _description = new Garvanex.Controls.Controls.GarvanexLabel();
            ((ISupportInitialize)_panel).BeginInit();
            _panel.SuspendLayout();
            _footer.Panel.SuspendLayout();
            _footer.SuspendLayout();
            garvanexTableLayoutPanel1.SuspendLayout();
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
            _footer.Panel.Controls.Add(garvanexTableLayoutPanel1);
            _footer.Panel.Name = "Panel";
            // 
            // garvanexTableLayoutPanel1
            // 
            resources.ApplyResources(garvanexTableLayoutPanel1, "garvanexTableLayoutPanel1");
            garvanexTableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            garvanexTableLayoutPanel1.Controls.Add(_next, 2, 0);
            garvanexTableLayoutPanel1.Controls.Add(_cancel, 3, 0);
            garvanexTableLayoutPanel1.Controls.Add(_previous, 1, 0);
            garvanexTableLayoutPanel1.Controls.Add(_finish, 4, 0);
            garvanexTableLayoutPanel1.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.GroupPanel;
            garvanexTableLayoutPanel1.Name = "garvanexTableLayoutPanel1";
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
            _table.Controls.Add(_description, 1, 2);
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
            // _description
            // 
            resources.ApplyResources(_description, "_description");
            _table.SetColumnSpan(_description, 2);
            _description.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefinitionContent;
            _description.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ModalDialogContent;
            _description.Name = "_description";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_footer);
            Name = "CompletedPageView";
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
            garvanexTableLayoutPanel1.ResumeLayout(false);
            garvanexTableLayoutPanel1.PerformLayout();
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
