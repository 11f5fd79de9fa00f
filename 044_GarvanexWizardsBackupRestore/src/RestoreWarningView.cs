using Garvanex.Infrastructure.Bindings;
using Garvanex.Wizards.Properties;

namespace Garvanex.Wizards.BackupRestore
{
	/// <summary>The second restore options page: the warning that the restore replaces the server configuration.</summary>
	public class RestoreWarningView : BackupRestorePageView
	{
		public RestoreWarningView()
		{
			_header.Text = Resources.RestoreViewModel_Warn_Header;
			AddContent(NewLabel("_warning", Resources.RestoreViewModel_Warn_Text));
		}

		protected override void BindViewModel()
		{
			base.BindViewModel();

			ControlBindings.AddCommandBinding(_next, BackupRestoreViewModel.NextCommand, Bind.Update);
			ControlBindings.AddCommandBinding(_cancel, BackupRestoreViewModel.CancelCommand, Bind.Update);
		}
	}
}
