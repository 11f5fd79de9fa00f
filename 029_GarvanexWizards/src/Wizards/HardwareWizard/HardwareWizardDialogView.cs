/*
 * Hosts the hardware wizard as a WizardDialogView. Its own setup only sets zero margin, a 640 by
 * 480 minimum size and an initial 879 by 632 size.
 */
using Garvanex.Views.Wizards;


namespace Garvanex.Wizards.Wizards.HardwareWizard
{
    public class HardwareWizardDialogView : WizardDialogView
    {
        private System.ComponentModel.IContainer components;

        public HardwareWizardDialogView()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Nothing here assigns components, so this branch is skipped and base disposal does
            // the work.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // HardwareWizardDialogView
            // 
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "HardwareWizardDialogView";
            this.Size = new System.Drawing.Size(879, 632);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
