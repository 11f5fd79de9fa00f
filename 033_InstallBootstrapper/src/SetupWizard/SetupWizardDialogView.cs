using System.Windows.Forms;
using Garvanex.Views.Wizards;

namespace Install.Bootstrapper.SetupWizard
{
	/// <summary>
	/// This dialog adds no controls of its own. Its behaviour comes from WizardDialogView.
	/// </summary>
	public class SetupWizardDialogView : WizardDialogView
	{
		private System.ComponentModel.IContainer components;

		public SetupWizardDialogView()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit Dispose, not when called from a
			// finalizer.
			if(disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Passing false to ResumeLayout skips an immediate layout pass, because nothing here
		/// changes the layout.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// SetupWizardDialogView
			// 
			this.Name = "SetupWizardDialogView";
			this.ResumeLayout(false);
		}
	}
}
