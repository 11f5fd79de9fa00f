using System.ComponentModel;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;

namespace Install.Bootstrapper.SetupWizard.Pages
{
    partial class AnotherVersionDetectedPageView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnotherVersionDetectedPageView));
            _table = new GarvanexTableLayoutPanel();
            _errorCaption = new GarvanexLabel();
            _scrollable = new GarvanexScrollableControl();
            _errorMessage = new GarvanexLabel();
            _footer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_panel)).BeginInit();
            _panel.SuspendLayout();
            _table.SuspendLayout();
            _scrollable.SuspendLayout();
            SuspendLayout();
            // 
            // _header
            // 
            resources.ApplyResources(_header, "_header");
            // 
            // _footer
            // 
            resources.ApplyResources(_footer, "_footer");
            // 
            // _footer.Panel
            // 
            resources.ApplyResources(_footer.Panel, "_footer.Panel");
            // 
            // _panel
            // 
            _panel.Controls.Add(_table);
            resources.ApplyResources(_panel, "_panel");
            // 
            // _table
            // 
            resources.ApplyResources(_table, "_table");
            _table.BackColor = System.Drawing.Color.Transparent;
            _table.Controls.Add(_errorCaption, 1, 1);
            _table.Controls.Add(_scrollable, 1, 2);
            _table.Name = "_table";
            // 
            // _errorCaption
            // 
            _table.SetColumnSpan(_errorCaption, 2);
            _errorCaption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Caption;
            _errorCaption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.StaticText;
            resources.ApplyResources(_errorCaption, "_errorCaption");
            _errorCaption.Name = "_errorCaption";
            // 
            // _scrollable
            // 
            _table.SetColumnSpan(_scrollable, 2);
            // 
            // _scrollable.Panel
            // 
            _scrollable.Panel.Controls.Add(_errorMessage);
            resources.ApplyResources(_scrollable, "_scrollable");
            _scrollable.Name = "_scrollable";
            _scrollable.TabStop = false;
            // 
            // _errorMessage
            // 
            resources.ApplyResources(_errorMessage, "_errorMessage");
            _errorMessage.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ListCaption;
            _errorMessage.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Label;
            _errorMessage.Name = "_errorMessage";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            IsCancelVisible = false;
            IsNextVisible = false;
            IsPreviousVisible = false;
            Name = "AnotherVersionDetectedPageView";
            _footer.ResumeLayout(false);
            _footer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_panel)).EndInit();
            _panel.ResumeLayout(false);
            _panel.PerformLayout();
            _table.ResumeLayout(false);
            _table.PerformLayout();
            _scrollable.ResumeLayout(false);
            _scrollable.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private GarvanexTableLayoutPanel _table;
        private GarvanexLabel _errorCaption;
        private GarvanexLabel _errorMessage;
        private GarvanexScrollableControl _scrollable;
    }
}
