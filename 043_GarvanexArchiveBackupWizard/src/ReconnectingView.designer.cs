using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;

namespace Garvanex.ArchiveBackupWizard
{
	partial class ReconnectingView
    {
        private IContainer components = null;

        private GarvanexSimpleButton _cancel;

        private GarvanexViewHeaderControl _header;

        private GarvanexViewFooterControl _footer;
        private GarvanexFlowLayoutPanel garvanexFlowLayoutPanel1;
        private GarvanexTableLayoutPanel _table;
        private GarvanexMarqueeProgressbar _marqueProgress;
        private GarvanexLabel _info;
        private GarvanexLabel _help;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            components = new Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ReconnectingView));
            _footer = new GarvanexViewFooterControl();
            garvanexFlowLayoutPanel1 = new GarvanexFlowLayoutPanel();
            _cancel = new GarvanexSimpleButton();
            _header = new GarvanexViewHeaderControl();
            _table = new GarvanexTableLayoutPanel();
            _marqueProgress = new GarvanexMarqueeProgressbar();
            _info = new GarvanexLabel();
            _help = new GarvanexLabel();
            _footer.Panel.SuspendLayout();
            _footer.SuspendLayout();
            garvanexFlowLayoutPanel1.SuspendLayout();
            _table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_marqueProgress.Properties)).BeginInit();
            SuspendLayout();
            resources.ApplyResources(_footer, "_footer");
            _footer.Name = "_footer";
// 
// _footer.Panel
// 
            resources.ApplyResources(_footer.Panel, "_footer.Panel");
            _footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
            _footer.Panel.Controls.Add(garvanexFlowLayoutPanel1);
            _footer.Panel.Name = "Panel";
            resources.ApplyResources(garvanexFlowLayoutPanel1, "garvanexFlowLayoutPanel1");
            garvanexFlowLayoutPanel1.Controls.Add(_cancel);
            garvanexFlowLayoutPanel1.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.BasePanel_Footer;
            garvanexFlowLayoutPanel1.Name = "garvanexFlowLayoutPanel1";
            resources.ApplyResources(_cancel, "_cancel");
            _cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button_RedSimple;
            _cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button_Red;
            _cancel.Name = "_cancel";
// 
// _header
// 
            resources.ApplyResources(_header, "_header");
// 
// _header.ControlPanel
// 
            resources.ApplyResources(_header.ControlPanel, "_header.Panel");
            _header.ControlPanel.Name = "Panel";
            _header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Plain;
            _header.IsFormHeader = true;
            _header.Name = "_header";
            resources.ApplyResources(_table, "_table");
            _table.Controls.Add(_marqueProgress, 1, 2);
            _table.Controls.Add(_info, 1, 1);
            _table.Controls.Add(_help, 1, 3);
            _table.Name = "_table";
            _marqueProgress.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.NormalHighlighted;
            _marqueProgress.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default;
            resources.ApplyResources(_marqueProgress, "_marqueProgress");
            _marqueProgress.Name = "_marqueProgress";
            _marqueProgress.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_marqueProgress.Properties.Appearance.Font")));
            _marqueProgress.Properties.ShowTitle = true;
            resources.ApplyResources(_info, "_info");
            _info.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DialogTable_BaseComment;
            _info.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default;
            _info.Name = "_info";
            resources.ApplyResources(_help, "_help");
            _help.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DialogTable_BaseComment;
            _help.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Secondary;
            _help.Name = "_help";
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_table);
            Controls.Add(_footer);
            Controls.Add(_header);
            Name = "ReconnectingView";
            _footer.Panel.ResumeLayout(false);
            _footer.Panel.PerformLayout();
            _footer.ResumeLayout(false);
            _footer.PerformLayout();
            garvanexFlowLayoutPanel1.ResumeLayout(false);
            garvanexFlowLayoutPanel1.PerformLayout();
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_marqueProgress.Properties)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
