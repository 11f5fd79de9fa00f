/*
 * Shows the wizard's first page, where the user picks backup or restore. The two check edits are
 * grouped so the selected one maps to a FlowKind, and that value is bound to the view model's
 * FlowKind. Next and Cancel are bound to the view model's navigation commands.
 */
using System.Diagnostics.CodeAnalysis;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Wizards.BackupRestore
{
	[SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "<Pending>")]
	public partial class BackupRestoreStartView : BackupRestorePageView
	{
		private readonly CheckEditGroup<FlowKind> _radioEditGroup;

		public BackupRestoreStartView()
		{
			InitializeComponent();

			// Must run after InitializeComponent, because _backup and _restore are created there.
			// Each check edit is paired with the FlowKind it stands for.
			_radioEditGroup = new CheckEditGroup<FlowKind>
			{
				{_backup.CheckEdit, FlowKind.Backup},
				                      {_restore.CheckEdit, FlowKind.Restore}
			};
		}

		protected override void BindViewModel()
		{
			base.BindViewModel();

			ControlBindings.AddCommandBinding(_next, BackupRestoreViewModel.NextCommand, Bind.Update);
			ControlBindings.AddCommandBinding(_cancel, BackupRestoreViewModel.CancelCommand, Bind.Update);

			// Binds the group's selected value to FlowKind, whose setter rebuilds the step list,
			// so the choice here decides which pages follow.
			ControlBindings.AddNotifyPropertyChangedBinding(_radioEditGroup, x => x.Value, BackupRestoreViewModel, x => x.FlowKind);
		}
	}
}
