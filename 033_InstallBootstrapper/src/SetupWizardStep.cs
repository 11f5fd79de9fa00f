/*
 * A wizard step defined only by the view kind passed in.
 */
using System;

using Garvanex.Views.Wizards;

namespace Install.Bootstrapper
{
	public class SetupWizardStep : WizardStep
	{
		public SetupWizardStep(Enum viewKind)
		{
			base.ViewKind = viewKind;
		}
	}
}
