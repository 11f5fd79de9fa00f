using System.ComponentModel;
using Garvanex.Views.Wizards;

namespace Garvanex.Wizards.BackupRestore
{
	public class BackupRestoreDialogView : WizardDialogView
	{
		private IContainer components = null;

		public BackupRestoreDialogView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The component container is disposed only on explicit disposal, before the base class
		/// releases its own resources.
		/// </summary>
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
			SuspendLayout();
			// 
			// SetupWizardDialogView
			// 
			Name = "SetupWizardDialogView";
			ResumeLayout(false);
		}

		#endregion Component Designer generated code
	}
}
