/*
 * A wizard page that shows statistics progress: a caption, a marquee progress bar with a stop
 * button, a bordered track list, and a footer with previous, next, cancel and finish buttons. The
 * constructor builds the controls first, then hooks the binding events, because both handlers use
 * controls that InitializeComponent creates. When a view model is bound, the footer buttons and
 * stop button are tied to its commands, the progress bar follows its statistics progress, and the
 * track list receives its table. On unbinding, the track list is detached again.
 */
using Garvanex.Controls.UserControls;
using Garvanex.Controls.Controls;

namespace Garvanex.ArchiveBackupWizard
{
    using System;
    using System.Windows.Forms;

    using Garvanex.Infrastructure.Bindings.Commands;

    public class StatisticsProgressPageView : PageView
    {
        private System.ComponentModel.IContainer components;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.Controls.GarvanexLabel _caption;
        private GarvanexBorder _listBorder;
        private TracksListView _trackList;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _buttonStop;
        protected Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
        protected Garvanex.Controls.Layouts.GarvanexTableLayoutPanel garvanexTableLayoutPanel1;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _next;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _cancel;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _previous;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _finish;
        private GarvanexMarqueeProgressbar _progressBar;
        
     

        public StatisticsProgressPageView()
        {
            this.InitializeComponent();
            this.ViewModelBinding += this.TrackPreSelectionPageView_ViewModelBinding;
            this.ViewModelUnbinding += this.SessionProgressPageView_ViewModelUnbinding;
        }

        

        private void SessionProgressPageView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // Clears what binding assigned, so the next binding sets the table afresh.
            _trackList.ViewModel = null;
        }

        private void TrackPreSelectionPageView_ViewModelBinding(object sender, EventArgs e)
        {
            // A direct cast: binding any view model other than ArchiveBackupViewModel throws
            // InvalidCastException here.
            var viewModel = (ArchiveBackupViewModel)this.ViewModel;


            this.ControlBindings.AddCommandBinding(this._previous, this.ArchiveBackupViewModel, x => x.PreviousCommand,BindingOptions.OnOut);
            this.ControlBindings.AddCommandBinding(this._next, this.ArchiveBackupViewModel, x => x.NextCommand);
            this.ControlBindings.AddCommandBinding(this._cancel, this.ArchiveBackupViewModel, x => x.CancelCommand);

            
            this.ControlBindings.AddCommandBinding(this._finish, this.ArchiveBackupViewModel, x => x.ExitCommand,BindingOptions.OnOut);

            this.ControlBindings.AddBinding(this._progressBar, y => y.EditValue, viewModel, x => x.StatiscticsProgress.ProgressText);

            // The extra lambda copies the bound command's Text onto the stop button's caption.
            this.ControlBindings.AddCommandBinding(this._buttonStop, this.ArchiveBackupViewModel.StatiscticsProgress, x => x.ProgressCommand, x=> _buttonStop.Text = x.Text  );
            // Stopped is the inverse of IsBusy: busy true gives Stopped false, so the marquee
            // animates only while work runs; the designer starts it stopped.
            this.ControlBindings.AddOneWayBinding(this._progressBar, y => y.Stopped, viewModel, x => x.StatiscticsProgress.IsBusy, y => !y);

            this.ControlBindings.Register(new Garvanex.Controls.Helpers.DxPropertyErrorManager(this) { DataSource = this.ViewModel });

            this._trackList.ViewModel = viewModel.StatiscticsProgress.Table;
        }

        

        protected override void Dispose(bool disposing)
        {
            // Only disposes the container when one exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatisticsProgressPageView));
            this._listBorder = new GarvanexBorder();
            this._trackList = new TracksListView();
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this.garvanexTableLayoutPanel1 = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._next = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._cancel = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._previous = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._finish = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
            this._buttonStop = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._progressBar = new Garvanex.Controls.Controls.GarvanexMarqueeProgressbar();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._listBorder.Panel.SuspendLayout();
            this._listBorder.SuspendLayout();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this.garvanexTableLayoutPanel1.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._progressBar.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            // 
            // _panel
            // 
            this._panel.Controls.Add(this._table);
            resources.ApplyResources(this._panel, "_panel");
            // 
            // _listBorder
            // 
            this._listBorder.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_listBorder.Appearance.BackColor")));
            this._listBorder.Appearance.Options.UseBackColor = true;
            this._listBorder.Borders = Garvanex.Controls.UserControls.Borders.Left | Garvanex.Controls.UserControls.Borders.Top | Garvanex.Controls.UserControls.Borders.Right | Garvanex.Controls.UserControls.Borders.Bottom;
            this._table.SetColumnSpan(this._listBorder, 3);
            resources.ApplyResources(this._listBorder, "_listBorder");
            this._listBorder.Name = "_listBorder";
            // 
            // _listBorder.Panel
            // 
            this._listBorder.Panel.BackColor = System.Drawing.Color.Transparent;
            this._listBorder.Panel.Controls.Add(this._trackList);
            resources.ApplyResources(this._listBorder.Panel, "_listBorder.Panel");
            this._listBorder.Panel.Name = "Panel";
            // 
            // _trackList
            // 
            resources.ApplyResources(this._trackList, "_trackList");
            this._trackList.Name = "_trackList";
            this._trackList.ShowHResult = true;
            this._trackList.ShowProgress = false;
            this._trackList.ShowSelection = false;
            this._trackList.ShowServer = true;
            this._trackList.ShowSize = true;
            this._trackList.ShowStatus = false;
            // 
            // _footer
            // 
            resources.ApplyResources(this._footer, "_footer");
            this._footer.Name = "_footer";
            // 
            // _footer.Panel
            // 
            resources.ApplyResources(this._footer.Panel, "_footer.Panel");
            this._footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
            this._footer.Panel.Controls.Add(this.garvanexTableLayoutPanel1);
            this._footer.Panel.Name = "Panel";
            // 
            // garvanexTableLayoutPanel1
            // 
            resources.ApplyResources(this.garvanexTableLayoutPanel1, "garvanexTableLayoutPanel1");
            this.garvanexTableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.garvanexTableLayoutPanel1.Controls.Add(this._next, 2, 0);
            this.garvanexTableLayoutPanel1.Controls.Add(this._cancel, 3, 0);
            this.garvanexTableLayoutPanel1.Controls.Add(this._previous, 1, 0);
            this.garvanexTableLayoutPanel1.Controls.Add(this._finish, 4, 0);
            this.garvanexTableLayoutPanel1.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DialogFooterPanel;
            this.garvanexTableLayoutPanel1.Name = "garvanexTableLayoutPanel1";
            // 
            // _next
            // 
            resources.ApplyResources(this._next, "_next");
            this._next.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.CommandButton;
            this._next.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DefaultSystemButton;
            this._next.Name = "_next";
            this._next.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _cancel
            // 
            resources.ApplyResources(this._cancel, "_cancel");
            this._cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.CommandButton;
            this._cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DefaultSystemButton;
            this._cancel.Name = "_cancel";
            this._cancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _previous
            // 
            resources.ApplyResources(this._previous, "_previous");
            this._previous.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.CommandButton;
            this._previous.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DefaultSystemButton;
            this._previous.Name = "_previous";
            this._previous.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _finish
            // 
            resources.ApplyResources(this._finish, "_finish");
            this._finish.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.CommandButton;
            this._finish.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DefaultSystemButton;
            this._finish.Name = "_finish";
            this._finish.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.BackColor = System.Drawing.Color.Transparent;
            this._table.Controls.Add(this._caption, 1, 1);
            this._table.Controls.Add(this._listBorder, 1, 3);
            this._table.Controls.Add(this._buttonStop, 3, 2);
            this._table.Controls.Add(this._progressBar, 1, 2);
            this._table.Name = "_table";
            // 
            // _caption
            // 
            this._table.SetColumnSpan(this._caption, 3);
            this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Statusbar;
            this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Message;
            this._caption.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this._caption, "_caption");
            this._caption.Name = "_caption";
            // 
            // _buttonStop
            // 
            resources.ApplyResources(this._buttonStop, "_buttonStop");
            this._buttonStop.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ListControlButton;
            this._buttonStop.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DefaultSystemButton;
            this._buttonStop.Name = "_buttonStop";
            this._buttonStop.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _progressBar
            // 
            this._table.SetColumnSpan(this._progressBar, 2);
            this._progressBar.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Statusbar;
            this._progressBar.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Paginator;
            resources.ApplyResources(this._progressBar, "_progressBar");
            this._progressBar.Name = "_progressBar";
            this._progressBar.Properties.ProgressPadding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this._progressBar.Properties.ShowTitle = true;
            this._progressBar.Properties.Stopped = true;
            // 
            // Control
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._footer);
            this.Name = "StatisticsProgressPageView";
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
            this.garvanexTableLayoutPanel1.ResumeLayout(false);
            this.garvanexTableLayoutPanel1.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._progressBar.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        
    }
}
