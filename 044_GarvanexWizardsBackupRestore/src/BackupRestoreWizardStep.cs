/*
 * A wizard step whose only addition is to store the given step kind in ViewKind when constructed,
 * so the view model can identify it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Views.Wizards;

namespace Garvanex.Wizards.BackupRestore
{
	[SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "<Pending>")]
	public class BackupRestoreWizardStep : WizardStep
	{
		public BackupRestoreWizardStep(Enum kind)
		{
			ViewKind = kind;
		}
	}
}
