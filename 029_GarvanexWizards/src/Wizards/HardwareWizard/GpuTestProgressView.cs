/*
 * Shows GPU test progress as a wizard page, with a title, a note telling the user to wait, and a
 * GPU table in TestProgress mode above a footer holding Show log and Cancel buttons. When a view
 * model is bound, it wires the buttons to that model's commands and hands its GpuTable to the
 * embedded table view. Unbinding detaches both again.
 */
using Garvanex.Controls.Controls;
using Garvanex.Controls.UserControls;


namespace Garvanex.Wizards.Wizards.HardwareWizard
{
    public class GpuTestProgressView : PageView
    {
        private System.ComponentModel.IContainer components = null;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private GarvanexLabel _caption;
        private GarvanexBorder _listBorder;
        protected Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
        protected Garvanex.Controls.Layouts.GarvanexTableLayoutPanel garvanexTableLayoutPanel2;
        protected GarvanexSimpleButton _log;
        protected GarvanexSimpleButton _cancel;
        private GpuTableView _gpuTableView;
        private GarvanexLabel garvanexLabel1;

        public GpuTestProgressView()
        {
            InitializeComponent();

            // Subscribed once in the constructor, so the handlers run on every bind and unbind for
            // the life of the view.
            ViewModelBinding += GpuRenderingStatusView_ViewModelBinding;
            ViewModelUnbinding += GpuRenderingStatusView_ViewModelUnbinding;
        }

        private void GpuRenderingStatusView_ViewModelBinding(object sender, System.EventArgs e)
        {
            // A direct cast, so binding any view model other than HardwareWizardViewModel throws
            // InvalidCastException.
            var viewModel = (HardwareWizardViewModel)ViewModel;

            ControlBindings.AddCommandBinding(_cancel, viewModel.CancelCommand);
            ControlBindings.AddCommandBinding(_log, viewModel.ShowLogCommand);

            _gpuTableView.ViewModel = viewModel.GpuTable;
        }

        /// <summary>
        /// Undoes both steps of the binding handler, the table model and the command bindings, so
        /// the page holds no link to the old view model.
        /// </summary>
        private void GpuRenderingStatusView_ViewModelUnbinding(object sender, System.EventArgs e)
        {
            _gpuTableView.ViewModel = null;
            ControlBindings.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only the base
            // disposal runs.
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
            this._listBorder = new Garvanex.Controls.UserControls.GarvanexBorder();
            this._gpuTableView = new GpuTableView();
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this.garvanexTableLayoutPanel2 = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._log = new GarvanexSimpleButton();
            this._cancel = new GarvanexSimpleButton();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
            this.garvanexLabel1 = new Garvanex.Controls.Controls.GarvanexLabel();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._listBorder.Panel.SuspendLayout();
            this._listBorder.SuspendLayout();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this.garvanexTableLayoutPanel2.SuspendLayout();
            this._table.SuspendLayout();
            this.SuspendLayout();
            // 
            // _header
            // 
            this._header.Size = new System.Drawing.Size(900, 50);
            this._header.Text = "GPU test";
            // 
            // _panel
            // 
            this._panel.Controls.Add(_table);
            this._panel.Location = new System.Drawing.Point(0, 50);
            this._panel.Size = new System.Drawing.Size(900, 460);
            // 
            // _listBorder
            // 
            this._listBorder.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._listBorder.Appearance.Options.UseBackColor = true;
            this._listBorder.Borders = Garvanex.Controls.UserControls.Borders.All;
            this._table.SetColumnSpan(this._listBorder, 3);
            this._listBorder.Dock = System.Windows.Forms.DockStyle.Fill;
            this._listBorder.Location = new System.Drawing.Point(55, 125);
            this._listBorder.Margin = new System.Windows.Forms.Padding(5);
            this._listBorder.Name = "_listBorder";
            // 
            // _listBorder.Panel
            // 
            this._listBorder.Panel.BackColor = System.Drawing.Color.Transparent;
            this._listBorder.Panel.Controls.Add(this._gpuTableView);
            this._listBorder.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._listBorder.Panel.Location = new System.Drawing.Point(1, 1);
            this._listBorder.Panel.Name = "Panel";
            this._listBorder.Panel.Size = new System.Drawing.Size(788, 198);
            this._listBorder.Panel.TabIndex = 4;
            this._listBorder.Size = new System.Drawing.Size(790, 200);
            this._listBorder.TabIndex = 6;
            // 
            // _gpuTableView
            // 
            this._gpuTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gpuTableView.Location = new System.Drawing.Point(0, 0);
            this._gpuTableView.Mode = GpuTableView.TableMode.TestProgress;
            this._gpuTableView.Name = "_gpuTableView";
            this._gpuTableView.Size = new System.Drawing.Size(788, 198);
            this._gpuTableView.TabIndex = 0;
            // 
            // _footer
            // 
            this._footer.AutoSize = true;
            this._footer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._footer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._footer.Location = new System.Drawing.Point(0, 510);
            this._footer.Name = "_footer";
            // 
            // _footer.Panel
            // 
            this._footer.Panel.AutoSize = true;
            this._footer.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
            this._footer.Panel.Controls.Add(this.garvanexTableLayoutPanel2);
            this._footer.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._footer.Panel.Location = new System.Drawing.Point(0, 1);
            this._footer.Panel.Margin = new System.Windows.Forms.Padding(0);
            this._footer.Panel.Name = "Panel";
            this._footer.Panel.Size = new System.Drawing.Size(900, 60);
            this._footer.Panel.TabIndex = 1;
            this._footer.Size = new System.Drawing.Size(900, 61);
            this._footer.TabIndex = 16;
            // 
            // garvanexTableLayoutPanel2
            // 
            this.garvanexTableLayoutPanel2.AutoSize = true;
            this.garvanexTableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.garvanexTableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.garvanexTableLayoutPanel2.ColumnCount = 3;
            this.garvanexTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.garvanexTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.garvanexTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.garvanexTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.garvanexTableLayoutPanel2.Controls.Add(this._log, 0, 0);
            this.garvanexTableLayoutPanel2.Controls.Add(this._cancel, 2, 0);
            this.garvanexTableLayoutPanel2.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Transparent;
            this.garvanexTableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.garvanexTableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.garvanexTableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.garvanexTableLayoutPanel2.Name = "garvanexTableLayoutPanel2";
            this.garvanexTableLayoutPanel2.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
            this.garvanexTableLayoutPanel2.RowCount = 1;
            this.garvanexTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.garvanexTableLayoutPanel2.Size = new System.Drawing.Size(900, 60);
            this.garvanexTableLayoutPanel2.TabIndex = 0;
            // 
            // _log
            // 
            this._log.AutoSize = true;
            this._log.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.CollaborationDropdown;
            this._log.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.SecondaryButtonWithIcon;
            this._log.Location = new System.Drawing.Point(20, 15);
            this._log.Margin = new System.Windows.Forms.Padding(5);
            this._log.MinimumSize = new System.Drawing.Size(100, 30);
            this._log.Name = "_log";
            this._log.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this._log.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this._log.Size = new System.Drawing.Size(100, 30);
            this._log.TabIndex = 0;
            this._log.Text = "Show log";
            // 
            // _cancel
            // 
            this._cancel.AutoSize = true;
            this._cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.CollaborationDropdown;
            this._cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.SecondaryButtonWithIcon;
            this._cancel.Location = new System.Drawing.Point(780, 15);
            this._cancel.Margin = new System.Windows.Forms.Padding(5);
            this._cancel.MinimumSize = new System.Drawing.Size(100, 30);
            this._cancel.Name = "_cancel";
            this._cancel.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this._cancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this._cancel.Size = new System.Drawing.Size(100, 30);
            this._cancel.TabIndex = 3;
            this._cancel.Text = "Cancel";
            // 
            // _table
            // 
            this._table.AutoSize = true;
            this._table.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._table.BackColor = System.Drawing.Color.Transparent;
            this._table.ColumnCount = 5;
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._table.Controls.Add(this._caption, 1, 1);
            this._table.Controls.Add(this._listBorder, 1, 3);
            this._table.Controls.Add(this.garvanexLabel1, 1, 2);
            this._table.Dock = System.Windows.Forms.DockStyle.Fill;
            this._table.Location = new System.Drawing.Point(0, 0);
            this._table.Name = "_table";
            this._table.RowCount = 9;
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this._table.Size = new System.Drawing.Size(900, 460);
            this._table.TabIndex = 0;
            // 
            // _caption
            // 
            this._table.SetColumnSpan(this._caption, 3);
            this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Title;
            this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Title;
            this._caption.Cursor = System.Windows.Forms.Cursors.Default;
            this._caption.Location = new System.Drawing.Point(55, 55);
            this._caption.Margin = new System.Windows.Forms.Padding(5, 5, 5, 15);
            this._caption.MinimumSize = new System.Drawing.Size(0, 30);
            this._caption.Name = "_caption";
            this._caption.Size = new System.Drawing.Size(57, 30);
            this._caption.TabIndex = 0;
            this._caption.Text = "GPU test";
            // 
            // garvanexLabel1
            // 
            this.garvanexLabel1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this._table.SetColumnSpan(this.garvanexLabel1, 3);
            this.garvanexLabel1.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LargeSecondary;
            this.garvanexLabel1.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.SecondaryLabel;
            this.garvanexLabel1.Location = new System.Drawing.Point(55, 105);
            this.garvanexLabel1.Margin = new System.Windows.Forms.Padding(5, 5, 5, 15);
            this.garvanexLabel1.Name = "garvanexLabel1";
            this.garvanexLabel1.Size = new System.Drawing.Size(790, 13);
            this.garvanexLabel1.TabIndex = 9;
            this.garvanexLabel1.Text = "Please wait until the GPU test is complete. Click the Show log button to see deta" +
    "ils. ";
            // 
            // GpuTestProgressView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._footer);
            this.Name = "GpuTestProgressView";
            this.Size = new System.Drawing.Size(900, 571);
            this.Controls.SetChildIndex(this._footer, 0);
            this.Controls.SetChildIndex(this._header, 0);
            this.Controls.SetChildIndex(this._panel, 0);
            ((System.ComponentModel.ISupportInitialize)(this._panel)).EndInit();
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this._listBorder.Panel.ResumeLayout(false);
            this._listBorder.ResumeLayout(false);
            this._listBorder.PerformLayout();
            this._footer.Panel.ResumeLayout(false);
            this._footer.Panel.PerformLayout();
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            this.garvanexTableLayoutPanel2.ResumeLayout(false);
            this.garvanexTableLayoutPanel2.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
