/*
 * Progress page shown while uninstalling. It has no Previous, Next or Exit button, and its Cancel
 * button is disabled once the view model is bound. Two one-way bindings show the view model's
 * ProgressPercentage in a centred title label and ProgressMessage as the marquee bar's text.
 */
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Install.Bootstrapper.Properties;
using System.Windows.Forms;

namespace Install.Bootstrapper.SetupWizard.Pages
{
    public class UninstallProgressPageView : SetupWizardPageView
    {
        private System.ComponentModel.IContainer components;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private GarvanexLabel _caption;
        private GarvanexLabel _description;
        private GarvanexLabel _progress;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _label;
        private GarvanexMarqueeProgressbar _marqueeProgress;

        public UninstallProgressPageView()
        {
            this.InitializeComponent();
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();
            // Cancel is disabled after the base binding runs, and no command is bound to it here,
            // so the button stays inert while this page is shown.
            _cancel.Enabled = false;
            // A percentage such as 42 is placed into the resource format string to build the label
            // text.
            this.ControlBindings.AddOneWayBinding<GarvanexLabel, string, ISetupWizardViewModel, int>(_progress, x => x.Text, this.SetupWizardViewModel, x => x.ProgressPercentage, x => string.Format(Resources.UninstallProgressPageView_Progress_Format, x));
            // The marquee bar is created with ShowTitle on, so the bound message is drawn on the
            // bar itself.
            this.ControlBindings.AddOneWayBinding<GarvanexMarqueeProgressbar, string, ISetupWizardViewModel, string>(_marqueeProgress, x => x.Text, this.SetupWizardViewModel, x => x.ProgressMessage, null);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UninstallProgressPageView));
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._caption = new GarvanexLabel();
            this._description = new GarvanexLabel();
            this._progress = new GarvanexLabel();
            this._label = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._marqueeProgress = new GarvanexMarqueeProgressbar();
            this._footer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._marqueeProgress.Properties)).BeginInit();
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
            this._table.Controls.Add(this._description, 1, 2);
            this._table.Controls.Add(this._progress, 1, 5);
            this._table.Controls.Add(this._label, 1, 3);
            this._table.Controls.Add(this._marqueeProgress, 1, 4);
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
            // _progress
            // 
            this._progress.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this._progress, "_progress");
            this._table.SetColumnSpan(this._progress, 2);
            this._progress.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Primary;
            this._progress.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Title;
            this._progress.Name = "_progress";
            // 
            // _label
            // 
            this._label.BackgroundImage = Garvanex.Images.bg_150_disk;
            resources.ApplyResources(this._label, "_label");
            this._table.SetColumnSpan(this._label, 2);
            this._label.Name = "_label";
            // 
            // _marqueeProgress
            // 
            this._table.SetColumnSpan(this._marqueeProgress, 2);
            this._marqueeProgress.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Secondary;
            this._marqueeProgress.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Normal;
            resources.ApplyResources(this._marqueeProgress, "_marqueeProgress");
            this._marqueeProgress.Name = "_marqueeProgress";
            this._marqueeProgress.Properties.ShowTitle = true;
            // 
            // UninstallProgressPageView
            // 
            resources.ApplyResources(this, "$this");
            this.IsExitVisible = false;
            this.IsNextVisible = false;
            this.IsPreviousVisible = false;
            this.Name = "UninstallProgressPageView";
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).EndInit();
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._marqueeProgress.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
